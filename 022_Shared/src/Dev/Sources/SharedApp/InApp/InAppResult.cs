/*
 * Outcome type of an in-app, plus free spins; Default has type None.
 */
namespace BRITEVEX.Shared.InApp
{
	public class InAppResult
	{
		public InAppResultType Type;
		public int FreeSpinsAmount;

		public static readonly InAppResult Default = new InAppResult()
		{
			Type = InAppResultType.None
		};
	}
}
