// Stands in for applying a cloud configuration to the machine: it records each configuration it
// is given.
using System.Collections.Generic;

namespace G
{
    public static class ConfigApplier
    {
        public static List<string> Applied { get; } = new List<string>();

        public static void A(string configuration)
        {
            Applied.Add(configuration);
        }
    }
}
