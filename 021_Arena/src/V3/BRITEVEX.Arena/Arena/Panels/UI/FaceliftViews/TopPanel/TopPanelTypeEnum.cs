/*
 * Two top panel variants, with explicit values 0 and 1.
 */
namespace BRITEVEX.Arena.Panels.UI.Facelift
{
	public enum TopPanelTypeEnum
	{
		Facelift = 0,
		FaceliftInner = 1,
	}
}
