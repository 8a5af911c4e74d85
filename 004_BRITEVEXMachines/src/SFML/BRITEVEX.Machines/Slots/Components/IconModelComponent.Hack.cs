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
                GameEnvironment.Icons = ((IResourceProvider)ResourceManager).Get<SceneObject>(IconsPath);
            }
            if (GameEnvironment.Sounds == null)
            {
                GameEnvironment.Sounds = ((IResourceProvider)ResourceManager).Get<SceneObject>(SoundsPath);
            }
        }
    }
}
