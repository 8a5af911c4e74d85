/*
 * A single shared instance, In.A, whose String method forwards to FastString.Make.
 */
namespace Evtero
{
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
