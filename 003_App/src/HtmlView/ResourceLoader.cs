using System.IO;

namespace App.HtmlView
{
    /// <summary>
    /// Reads a page's images and stylesheets from the page's folder.
    /// </summary>
    public class ResourceLoader
    {
        private readonly string folder;

        public ResourceLoader(string folder)
        {
            this.folder = folder;
        }

        public Stream B(string path) => new MemoryStream(File.ReadAllBytes(Path.Combine(folder, path)));

        public string a(string path) => File.ReadAllText(Path.Combine(folder, path));
    }
}
