/*
 * Lobby banner control built from a scene resource that holds a featured game icon.
 * InitializeComponents finds the GameContainer child, and SetIcon attaches a game icon scene
 * object under it, so SetIcon must only be called after initialization.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Machines.Views.GameIcon;

namespace BRITEVEX.Shared.BannerInLobby.View
{
  [SceneResource("Lobby/sceneFeaturedGameInsideBanner.object", ScreenConstructor.CreateObject)]
  public class FeaturedGameInsideBanner : UIControl
  {
    protected SceneObject _gameContainer;

    public FeaturedGameInsideBanner(SceneObject rootSceneObject) : base(rootSceneObject)
    {

    }

    internal void SetIcon(GameIconSceneObject gameIconSceneObject)
    {
      _gameContainer.AddChild(gameIconSceneObject);
    }

    protected override void InitializeComponents()
    {
      _gameContainer = _sceneObject.FindById<SceneObject>(FastString.Make("GameContainer"));
      base.InitializeComponents();
    }
  }
}
