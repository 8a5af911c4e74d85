namespace BRITEVEX.Arena.Panels.UI.Facelift
{
	/// <summary>
	/// Which of FaceliftTopPanel's scenes (its MultiSceneResource list, by index) the top panel is made from:
	/// the facelift panel, or the inner circle (PRAS) status bar shown when the inner circle is available.
	/// </summary>
	public enum TopPanelTypeEnum
	{
		Facelift = 0,
		FaceliftInner = 1,
	}
}
