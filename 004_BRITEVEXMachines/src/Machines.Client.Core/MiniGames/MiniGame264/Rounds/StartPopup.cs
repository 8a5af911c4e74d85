/*
 * Loads the intro popup scene and keeps its click sound off at init. Callers await the start
 * button, then play the click sound and wait a fixed delay.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame264.Rounds
{
  public class StartPopup : SceneBase
  {
    protected override string ScenePath
    {
      get { return "bonus/intro/scene.object"; }
    }

    protected override void Init()
    {
      Scene.ById( "click_sound" ).ToState( "off" );
    }

    public Task WaitForResult()
    {
      return new StartPopupHandler( Scene, "btn_start" ).Result;
    }

    public Task PlayStartSound()
    {
      Scene.ById( "click_sound" ).ToState( "play" );
      return Scene.WaitAsync( 3600f );
    }
  }
}
