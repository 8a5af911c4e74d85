// Imported by ClassicRoomButton (021_Arena/src/BRITEVEX.Arena/Arena/ClassicRoom), which takes no type from it:
// its labels are Evtero.Scene's TextSceneObject. Declared for the using directive.
namespace BRITEVEX.Shared.Common.Views.Labels
{
}
