/*
 * Respin is zero and GoldenSpinGroupC two; the value one has no name.
 */
namespace BRITEVEX.Arena.Arena.MegaBonus
{
	internal enum RespinFlow
	{
		Respin,
		GoldenSpinGroupC = 2,
	}
}
