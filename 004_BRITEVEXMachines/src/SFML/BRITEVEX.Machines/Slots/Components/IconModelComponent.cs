/*
 * Works out where the icon and sound scene objects are loaded from, builds both while resources
 * load, and on initialization fetches them. It then publishes them on GameEnvironment, attaches
 * the sounds object to the root scene and builds the icon model from the pair. Each kind has its
 * own ScenePathMode: Flat uses a file at the root, and Deep uses the same file inside a folder of
 * the same name. Load and OnInitialize both recompute the paths, so the modes must not change
 * between the two calls. DividedIconModelComponent puts both paths one folder deeper.
 */
using System;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    //This component creates IconModel
    //paths for Icons and Sounds
    public partial class IconModelComponent : SlotComponentBase
    {
        private const string _iconsPath = "icons.object";
        private const string _soundsPath = "sounds.object";
        private const string _deepIconsPath = "icons/icons.object";
        private const string _deepSoundsPath = "sounds/sounds.object";

        /// <summary>
        /// Read on every path lookup; a value other than Deep or Flat makes the matching path
        /// getter throw NotSupportedException.
        /// </summary>
        public ScenePathMode SoundsPathMode;
        public ScenePathMode IconsPathMode;

        public virtual string IconsPath
        {
            get
            {
                switch (IconsPathMode)
                {
                    case ScenePathMode.Deep:
                        return _deepIconsPath;
                    case ScenePathMode.Flat:
                        return _iconsPath;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        public virtual string SoundsPath
        {
            get
            {
                switch (SoundsPathMode)
                {
                    case ScenePathMode.Deep:
                        return _deepSoundsPath;
                    case ScenePathMode.Flat:
                        return _soundsPath;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        public override void Load(IResourceBuilder resourceBuilder)
        {
            resourceBuilder.Build<SceneObject>(IconsPath);
            resourceBuilder.Build<SceneObject>(SoundsPath);
        }

        protected override void OnInitialize()
        {
            // Fetches the objects that Load built at the same paths; only the sounds object is
            // attached to the root scene here.
            GameEnvironment.Icons = ResourceManager.Get<SceneObject>(IconsPath);
            GameEnvironment.Sounds = ResourceManager.Get<SceneObject>(SoundsPath);

            GameEnvironment.RootScene.AddChild(GameEnvironment.Sounds);

            GameEnvironment.IconModel = CreateIconModel(GameEnvironment.Icons, GameEnvironment.Sounds);
        }

        /// <summary>
        /// Wraps both scene objects as V3 nodes with SceneObjectNode.AsNode and hands them to the
        /// node-based overload.
        /// </summary>
        protected virtual IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return CreateIconModel(Evtero.Scene.V3.SceneObjectNode.AsNode(icons), Evtero.Scene.V3.SceneObjectNode.AsNode(sounds));
        }

        protected virtual IIconNameConvention CreateIconNameConvention()
        {
            return new DefaultIconNameConvention("icon_", "anim_");
        }
    }

    /// <summary>
    /// Prefixes a folder to whatever the base getters return, so Flat icons become
    /// "icons/icons.object" and Deep icons "icons/icons/icons.object"; the mode check and its
    /// exception still come from the base.
    /// </summary>
    public class DividedIconModelComponent : IconModelComponent
    {
        public override string IconsPath
        {
            get { return "icons/" + base.IconsPath; }
        }

        public override string SoundsPath
        {
            get { return "sounds/" + base.SoundsPath; }
        }
    }
}
