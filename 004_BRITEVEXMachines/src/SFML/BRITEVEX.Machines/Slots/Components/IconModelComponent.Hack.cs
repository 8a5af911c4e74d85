/*
 * Loads the shared icon and sound scene objects into the game environment, each only while it is
 * still null, so a value loaded earlier is kept.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class IconModelComponent
    {
        public void SetIconsAndSoundsHack()
        {
            if (GameEnvironment.Icons == null)
            {
                GameEnvironment.Icons = ResourceManager.Get<SceneObject>(IconsPath);
            }
            if (GameEnvironment.Sounds == null)
            {
                GameEnvironment.Sounds = ResourceManager.Get<SceneObject>(SoundsPath);
            }
        }
    }
}
