/*
 * Render-object component for icon reels. It creates an IconReelIconsSceneObject that orders
 * drawing with DrawIconsTogetherComparer. On start it initializes that object with the reel
 * engine, the spun reel layout, and the regular spin's acceleration and bounce durations. The
 * IconRenderObject property casts the environment's render object back to that type, so it expects
 * the object created here.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Systems;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;
using BRITEVEX.Machines.UI;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.IconReel
{
    public class IconReelIconRenderObjectComponent : IconRenderObjectComponent
    {                        
        public IconReelIconRenderObjectComponent(Game game) : base(game)
        {
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconReelIconsSceneObject(Game) { IconDrawOrderComparer = new DrawIconsTogetherComparer() };
        }

        protected override void OnStart()
        {
            // The base start runs first, so the environment's reel engine and render object are in
            // place before initialization uses them.
            base.OnStart();
            IconRenderObject.InitializeIconsReel(GameEnvironment.ReelEngine, GetSpinedReels(), GameEnvironment.GameConfig.RegularSpinConfig.AccelerationDuration, GameEnvironment.GameConfig.RegularSpinConfig.BounceDuration, -1, 0f);
        }

        protected virtual int[][] GetSpinedReels()
        {
            // Subclasses can override this to supply a different layout. The default is the static
            // config's SpinedReels.
            return GameEnvironment.GameConfig.StaticConfig.SpinedReels;
        }
        
        public IconReelIconsSceneObject IconRenderObject => (IconReelIconsSceneObject)GameEnvironment.IconRenderObject;
    }
}
