/*
 * Plays the per-reel respin counter animation as each independent reel stops. HandleEvent caches
 * the FeaturesEventDto from the latest FeatureBuilderEvent. UpdateCounter is attached to
 * ReelStopped between OnStart and OnStop. It asks the cached DTO for the "Respin" set named
 * "UpdateCounterSpin" plus the reel index and starts it on the root scene.
 */
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Sets;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins
{
    public class CashSlotUpdateCounterFeatureComponent : SlotComponentBase
    {
        private readonly MultiIndependentReelEngineEventSystemComponent _independentReelEngineEventSystemComponent;
        private FeaturesEventDto _featuresEventDto;
        public CashSlotUpdateCounterFeatureComponent(MultiIndependentReelEngineEventSystemComponent independentReelEngineEventSystemComponent)
        {
            _independentReelEngineEventSystemComponent = independentReelEngineEventSystemComponent;
        }

        protected override bool HandleEvent(IEvent e)
        {
            var builderEvent = e as FeatureBuilderEvent;
            if (builderEvent != null)
            {
                // Returns false after caching without calling the base, so FeatureBuilderEvent
                // skips the base handling; all other events go to the base.
                _featuresEventDto = builderEvent.FeaturesEventDto;
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _independentReelEngineEventSystemComponent.ReelStopped += UpdateCounter;
        }
        
        protected override void OnStop()
        {
            _independentReelEngineEventSystemComponent.ReelStopped -= UpdateCounter;
            base.OnStop();
        }

        /// <summary>
        /// Expects a FeatureBuilderEvent before any reel stops, since the cached DTO is null until
        /// then. For reel 2 the requested set is "UpdateCounterSpin2".
        /// </summary>
        private void UpdateCounter(int reel)
        {
            if (_featuresEventDto.IsFeatureAvailable("Respin"))
            {
                GameEnvironment.RootScene.StartAction(
                    _featuresEventDto.GetAnimationById("Respin",
                        string.Format("{0}{1}", "UpdateCounterSpin", reel)));
            }
            
        }
    }
}
