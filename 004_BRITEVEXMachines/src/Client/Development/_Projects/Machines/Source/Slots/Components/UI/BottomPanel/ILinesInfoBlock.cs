/*
 * Display block that shows the current line count.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface ILinesInfoBlock
	{
		void Show();
		void SetLines(int count);
	}
}
