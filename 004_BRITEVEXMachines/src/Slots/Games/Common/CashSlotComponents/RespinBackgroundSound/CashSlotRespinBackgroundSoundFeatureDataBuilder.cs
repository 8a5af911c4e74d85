/*
 * Builds the per-response respin sound state: whether this is a first play, the sound names for
 * the previous and current responses as chosen by the injected condition, whether the respin
 * finished, and whether the spin was a free spin. The same object also serves as the view DTO.
 */
using System;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinBackgroundSound
{
    internal class CashSlotRespinBackgroundSoundFeatureDataBuilder : FeatureDataBuilderBase
    {
        protected Func<SpinResponseEx, bool> SoundChangeCondition;

        public CashSlotRespinBackgroundSoundFeatureDataBuilder(Func<SpinResponseEx, bool> soundChangeCondition)
        {
            SoundChangeCondition = soundChangeCondition;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var isFirstPlay = GetIsFirstPlay(featureContext);
            // Empty on start game or when there is no previous response, so it differs from either
            // constant GetSpinSoundName returns, unless a subclass overrides it.
            var previousSoundName = featureContext.CurrentResponse.Spin.IsStartGame || featureContext.PreviousResponse == null
                                        ? string.Empty
                                        : GetSpinSoundName(featureContext.PreviousResponse);
            
            var currentSoundName = GetSpinSoundName(featureContext.CurrentResponse);

            return new CashSlotRespinBackgroundSoundFeatureModelDto(isFirstPlay,
                                                                   previousSoundName,
                                                                   currentSoundName,
                                                                   featureContext.CurrentResponse.Respin.IsRespinFinished,
                                                                   featureContext.CurrentResponse.Spin.WasFreeSpin);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Valid because the model DTO also implements IFeatureViewDto.
            return (IFeatureViewDto)featureModelDto;
        }

        private bool GetIsFirstPlay(IResponseFeatureContext featureContext)
        {
            // A respin run counts as starting when the current respin finished but another respin
            // follows. It also counts as starting when the response carries applied respins info
            // for the bonus cash wheel result spin.
            bool isFirstPlayRespin = (featureContext.CurrentResponse.Respin.IsRespinFinished && featureContext.CurrentResponse.Respin.NextSpinWillBeRespin)
                                     || featureContext.CurrentResponse.FeaturesTrigger.GetValues<NreAppliedRespinsInfo>(FeaturesType.BonusCashWheelResultSpin).FirstOrDefault() != null;

            return featureContext.CurrentResponse.Spin.IsStartGame || isFirstPlayRespin || featureContext.CurrentResponse.Respin.NextSpinWillBeFirstRespin;
        }

        protected virtual string GetSpinSoundName(SpinResponseEx spinResponse)
        {
            // When the injected condition is true, the intensive name is picked; otherwise the
            // regular respin name is.
            return SoundChangeCondition(spinResponse) ? CashSlotRespinBackgroundSoundConstants.RespinIntensiveSpinSoundName : CashSlotRespinBackgroundSoundConstants.RespinSpinSoundName;
        }
    }
}
