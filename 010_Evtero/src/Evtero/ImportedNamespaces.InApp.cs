// 022's InApp views (InAppBottomDescriptionControl, InAppTimerRibbonOfPopup, InAppGetUserInfoDetailsPopup) import
// this namespace (another engine version's layout controls) but use none of its types; declared for their using directives.
namespace Evtero.Scene.V3.Widgets.Layout.Controls
{
}
