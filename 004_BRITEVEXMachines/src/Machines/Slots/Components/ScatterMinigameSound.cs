/*
 * Looks up four scatter minigame sounds by id in a sounds scene once, at construction, and exposes
 * each as a read-only property. A sound whose id is absent from the scene stays null.
 */
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components
{
  internal class ScatterMinigameSound
  {
    public BaseSoundSceneObject ScatterClick { get; private set; }
    public BaseSoundSceneObject ScatterWin { get; private set; }
    public BaseSoundSceneObject ScatterWelcome { get; private set; }
    public BaseSoundSceneObject ScatterBackground { get; private set; }

    public ScatterMinigameSound(SceneObject soundsScene)
    {
      ScatterClick = GetSoundByName(soundsScene, "scatter_item_click");
      ScatterWin = GetSoundByName(soundsScene, "scatter_item_win");
      ScatterWelcome = GetSoundByName(soundsScene, "scatter_welcome");
      ScatterBackground = GetSoundByName(soundsScene, "scatter_background");
    }

    protected BaseSoundSceneObject GetSoundByName(SceneObject soundsScene, string soundName)
    {
      var obj = soundsScene.FindById<SceneObject>(soundName);
      // Only the first component of the found object is used, and the as cast yields null when
      // that component is not a BaseSoundSceneObject.
      if (obj != null)
        return obj.Components.All[0] as BaseSoundSceneObject;
      return null;
    }
  }
}
