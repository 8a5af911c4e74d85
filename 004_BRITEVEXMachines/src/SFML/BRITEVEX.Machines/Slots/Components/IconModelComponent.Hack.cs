using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class IconModelComponent
    {
        /// <summary>
        /// Sets the game's icon and sound scenes ahead of this component's initialization, for a component initialized
        /// before it that puts its own icons and sounds into them (LucyOnReelsPromotionIconInjectComponent). The scenes are
        /// the resource manager's same objects that OnInitialize takes afterwards, so what was put into them stays.
        /// </summary>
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
