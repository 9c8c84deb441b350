namespace c
{
    public static class LatencySentinels
    {
        /// <summary>
        /// No reply: the packet was lost.
        /// </summary>
        public const float Km = -1f;

        /// <summary>
        /// Not measured (a gap).
        /// </summary>
        public const float KO = -2f;

        public const float Ko = -3f;

        public const float Kn = -4f;

        public static bool IsLoss(float v) => v == Km;

        public static bool B(float v) => IsLoss(v);

        /// <summary>
        /// A placeholder that a later reply may overwrite: any negative value except Km.
        /// </summary>
        public static bool c(float v) => v < 0f && v != Km;
    }
}
