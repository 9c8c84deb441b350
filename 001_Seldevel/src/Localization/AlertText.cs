/*
 * Each method returns its own name as text, taken by nameof at compile time, so dZ() returns "dZ"
 * and renaming a method changes the string it returns.
 */
namespace Localization
{
    public static class AlertText
    {
        public static string dZ() => nameof(dZ);
        /// <summary>
        /// Differs from dZ only in letter case, and so does its result; code comparing these
        /// strings must be case-sensitive to tell them apart.
        /// </summary>
        public static string dz() => nameof(dz);
        public static string Bh() => nameof(Bh);
        public static string F() => nameof(F);
        /// <summary>
        /// BH and Bh, like several E, G and o pairs below, return strings that differ only in case.
        /// </summary>
        public static string BH() => nameof(BH);
        public static string EA() => nameof(EA);
        public static string Ea() => nameof(Ea);
        public static string EB() => nameof(EB);
        public static string l() => nameof(l);
        public static string Eb() => nameof(Eb);
        public static string EC() => nameof(EC);
        public static string Ec() => nameof(Ec);
        public static string ED() => nameof(ED);
        public static string Ed() => nameof(Ed);
        public static string Gt() => nameof(Gt);
        public static string GR() => nameof(GR);
        public static string Gr() => nameof(Gr);
        public static string GS() => nameof(GS);
        public static string Gs() => nameof(Gs);
        public static string GT() => nameof(GT);
        public static string Gp() => nameof(Gp);
        public static string GQ() => nameof(GQ);
        public static string Gq() => nameof(Gq);
        public static string oI() => nameof(oI);
        public static string oi() => nameof(oi);
        public static string oJ() => nameof(oJ);
        public static string gC() => nameof(gC);
        public static string oY() => nameof(oY);
        public static string oj() => nameof(oj);
        public static string oK() => nameof(oK);
        public static string ok() => nameof(ok);
        public static string oL() => nameof(oL);
        public static string ol() => nameof(ol);
        public static string oM() => nameof(oM);
    }
}
