/*
 * A ReelEngine whose only customisation is that its internal reel configuration is created as a
 * DefaultInternalReelsConfig built from the supplied reels config.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using ReelsEngine;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.DefaultReelsEngine
{
    public class DefaultReelEngine : ReelEngine
    {
        public DefaultReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject,
            IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator)
        { }

        /// <summary>
        /// Called with the reels config that is passed to the base constructor.
        /// </summary>
        protected override InternalReelsConfig CreateInternalConfig(IReelsConfig config)
        {
            return new DefaultInternalReelsConfig(config);
        }
    }
}
