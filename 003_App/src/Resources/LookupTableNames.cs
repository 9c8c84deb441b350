namespace App.Resources
{
	internal partial class LookupTable
	{
		// The texts behind these getters are hidden and not shipped; each returns its own name.
		public static string ce() => nameof(ce);
		public static string cF() => nameof(cF);
		public static string gu() => nameof(gu);
		public static string gV() => nameof(gV);
		public static string gU() => nameof(gU);
		public static string gt() => nameof(gt);
		public static string Bg() => nameof(Bg);
		public static string gs() => nameof(gs);
		public static string gT() => nameof(gT);
		public static string K() => nameof(K);
	}
}
