/*
 * A scatter result popup that displays a total win string and closes with Share or Cancel,
 * depending on a checkbox.
 */
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
  [MachinesSceneResource("popups/scatter/scene.object")]
  public class TalesAndFablesScatterPopup : Popup<SharingPopupResult>
  {
    private readonly Button _back;
    private readonly CheckBox _share;
    private readonly TextSceneObject _totalWin;

    public TalesAndFablesScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
    {
      _back = _sceneObject.FindById<Button>("back_to_game");
      _share = _sceneObject.FindById<CheckBox>("share");
      _totalWin = _sceneObject.FindById<TextSceneObject>("total_win_text");
      _back.Clicked += () =>
      {
        // The share checkbox is read only at the moment the back button is clicked: Down selects
        // Share, anything else selects Cancel.
        var res = _share.Down ? SharingPopupResult.Share : SharingPopupResult.Cancel;
        DoClose(res);
      };
    }

    public TalesAndFablesScatterPopup WithTotalWinText(string totalWinText)
    {
      // Returns the popup itself so the call can be chained right after creation, as the scatter
      // component does.
      _totalWin.Text = totalWinText;
      return this;
    }
  }
}
