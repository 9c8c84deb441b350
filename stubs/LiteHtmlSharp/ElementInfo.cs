// Stands in for LiteHtmlSharp's ElementInfo (the LiteHtml renderer): the box of a laid-out element.
namespace LiteHtmlSharp
{
    public struct ElementInfo
    {
        public ElementInfo(double posX, double posY, double width, double height)
        {
            PosX = posX;
            PosY = posY;
            Width = width;
            Height = height;
        }

        public double PosX { get; }
        public double PosY { get; }
        public double Width { get; }
        public double Height { get; }
    }
}
