/*
 * Builds an icon render object for each reel engine. Ids in the default mode set get the base
 * object, and every other id gets an IconReelIconsSceneObject that draws icons together and
 * carries the replacement-icon map. At start, each engine whose index is an independent-mode id
 * has its icon reel initialized from its static spun reels and spin timings.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using BRITEVEX.Machines.Slots.Games.Common.IconReels;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling
{
    internal class CashSlotMultiEngineIconRenderObjectComponent : MultiEngineIconRenderObjectComponent
    {
        public ICashReelsModeIdSelector CashReelsModeIdSelector;

        /// <summary>
        /// Keyed by reel engine id and indexed directly, so AddReelEngine must have been called for
        /// each independent engine before OnStart, or a KeyNotFoundException is thrown.
        /// </summary>
        private readonly Dictionary<int, ReelEngine> _reelEngines;

        protected Dictionary<int, int> ReplacementIconsInfo;

        public CashSlotMultiEngineIconRenderObjectComponent(Game game,
            MultiEngineReelConfigComponent configComponent)
            : base(game,
                configComponent)
        {
            _reelEngines = new Dictionary<int, ReelEngine>();
            ReplacementIconsInfo = new Dictionary<int, int>();
        }

        /// <summary>
        /// Uses indexer assignment, so a repeated id replaces the earlier engine.
        /// </summary>
        public void AddReelEngine(int reelEngineId, ReelEngine reelEngine)
        {
            _reelEngines[reelEngineId] = reelEngine;
        }

        public void SetReplacementIconInfo(Dictionary<int, int> replacementIconsInfo)
        {
            ReplacementIconsInfo = replacementIconsInfo;
        }

        protected override void OnInitialize()
        {
            // The default selector is set only when nothing was injected, and before base
            // initialization runs.
            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds,
                    CashSlotConstants.IndependentReelsModeIds);
            }

            base.OnInitialize();
        }

        protected override void OnStart()
        {
            base.OnStart();
            for (int i = 0; i < ConfigComponent.EnginesCount; i++)
            {
                // Tests the selector's mapping values against the engine index, so only engines
                // listed there get an icon reel.
                if (CashReelsModeIdSelector.IndependentReelsModeIds.ContainsValue(i))
                {
                    InitializeIndependentReelRenderObject(ConfigComponent.GameConfigs[i].StaticConfig.SpinedReels, i);
                }
            }
        }

        public void InitializeIndependentReelRenderObject(int[][] iconsToRotate, int reelEngineId)
        {
            IconRenderObject(reelEngineId).InitializeIconsReel(_reelEngines[reelEngineId], iconsToRotate,
                ConfigComponent.GameConfigs[reelEngineId].RegularSpinConfig.AccelerationDuration,
                ConfigComponent.GameConfigs[reelEngineId].RegularSpinConfig.BounceDuration,
                -1, 0f);
        }

        protected override UI.IconsSceneObject CreateIconRenderObject(int index)
        {
            if (CashReelsModeIdSelector.DefaultReelsModeIds.ContainsValue(index))
            {
                return base.CreateIconRenderObject(index);
            }

            var renderObject = new IconReelIconsSceneObject(Game)
            {
                IconDrawOrderComparer = new global::BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.DrawIconsTogetherComparer()
            };

            // Passes the map held at this moment; a later SetReplacementIconInfo call replaces
            // only this component's field.
            renderObject.SetReplacementIconInfo(ReplacementIconsInfo);

            return renderObject;
        }

        /// <summary>
        /// The cast succeeds for ids built by the override branch above; any other render object
        /// type throws InvalidCastException.
        /// </summary>
        public IconReelIconsSceneObject IconRenderObject(int reelEngineId)
        {
            return (IconReelIconsSceneObject)IconRenderObjects[reelEngineId];
        }
    }
}
