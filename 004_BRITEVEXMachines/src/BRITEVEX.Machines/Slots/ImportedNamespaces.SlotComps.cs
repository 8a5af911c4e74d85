// Namespaces of other versions of the machines library that machine files import although nothing they use comes
// from them (no file of the first commit declares them): declared so those imports stay valid.
// CamelotSwordIndicatorComponent (Game42):
namespace BRITEVEX.Machines.Slots.Components.BottomPanelItems
{
}

// ImmortalWinsGiftPopupsComponent (Game279):
namespace BRITEVEX.Machines.Controllers.Popups.BonusFinishPopups
{
}
