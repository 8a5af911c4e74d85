// Imported by BuyMachineUnlockPopup and the Game309/Game312 PopupsComponents, which use no type of it.
namespace Evtero.Shapes
{
}
