// Imported by the bottom panel's info presenters (bet, lines, total bet), ShowLinesComponent and LevelUpPopup, which
// take no type from it (their blocks live in BRITEVEX.Machines.UI.Panels.BottomPanelItems); declared for the using directive.
namespace BRITEVEX.Shared.BottomPanel
{
}
