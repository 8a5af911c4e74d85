namespace Evtero
{
	// In.A.String(s): the interned FastString of s, as machine files of other versions write it
	// (CrystalSpells, KingGold); the interning is FastString.Make's.
	public sealed class In
	{
		public static readonly In A = new In();

		private In()
		{
		}

		public FastString String(string str)
		{
			return FastString.Make(str);
		}
	}
}
