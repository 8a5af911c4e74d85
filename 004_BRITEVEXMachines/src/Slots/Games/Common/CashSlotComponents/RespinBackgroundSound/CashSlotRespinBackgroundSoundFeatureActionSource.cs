/*
 * Turns the respin background sound DTO into sound actions. The play and stop animation ids map to
 * two builders that start, swap or stop looping sounds. OnInitialize caches the respin sound
 * container node and the regular and free-spin start sounds, which both builders rely on. Sounds
 * are resolved by name under that container, and any sound that cannot be found is skipped or
 * yields an empty action.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinBackgroundSound
{
    internal class CashSlotRespinBackgroundSoundFeatureActionSource : FeatureActionSourceBase
    {
        AbstractNode _respinSpinSound;
        SoundPlayerNode _regularSpinSound;
        SoundPlayerNode _freeSpinSound;

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {CashSlotRespinBackgroundSoundConstants.RespinPlaySpinSoundFeatureId, GetPlayStartSpinSound},
                {CashSlotRespinBackgroundSoundConstants.RespinStopSpinSoundFeatureId, GetStopStartSpinSound}
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _respinSpinSound = featureInitializeContext.SoundScene.BfSearch(CashSlotRespinBackgroundSoundConstants.SpinSoundId);
            _regularSpinSound = featureInitializeContext.RegularSpinSoundModel.GetStartSpinSound();
            _freeSpinSound = featureInitializeContext.FreeSpinSoundModel.GetStartSpinSound();
        }

        /// <summary>
        /// On first play it stops the free-spin or regular start sound, depending on WasFreeSpin,
        /// then loops the current sound in series. If the current sound is not found, it returns an
        /// empty action instead. Later plays act only when the name changed: they stop the old
        /// sound and loop the new one, each only if found. Otherwise the result is a zero-length
        /// empty action.
        /// </summary>
        AbstractIntervalAction GetPlayStartSpinSound(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var currentFeatureDTO = (CashSlotRespinBackgroundSoundFeatureModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            if (currentFeatureDTO.IsFirstPlay)
            {
                var sound = GetSpinSoundByName(currentFeatureDTO.CurrentSpinSoundName);
                if (sound == null)
                    return new EmptyIntervalAction(0);

                return new SeriesAction(new AbstractIntervalAction[]
                {
                    ActionPlans.Sounds.Stop(currentFeatureDTO.WasFreeSpin ? _freeSpinSound : _regularSpinSound),
                    ActionPlans.Sounds.PlayLooping(sound)
                });
            }
            else if (currentFeatureDTO.PreviousSpinSoundName != currentFeatureDTO.CurrentSpinSoundName)
            {
                var builder = SeriesActionBuilder.CreateActionBuilder();

                var oldSound = GetSpinSoundByName(currentFeatureDTO.PreviousSpinSoundName);
                if (oldSound != null)
                    builder.Add(ActionPlans.Sounds.Stop(oldSound));

                var newSound = GetSpinSoundByName(currentFeatureDTO.CurrentSpinSoundName);
                if (newSound != null)
                    builder.Add(ActionPlans.Sounds.PlayLooping(newSound));

                return builder.Build();
            }

            return new EmptyIntervalAction(0);
        }

        AbstractIntervalAction GetStopStartSpinSound(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var currentFeatureDTO = (CashSlotRespinBackgroundSoundFeatureModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // When the respin has finished and the sound name changed on this response, the
            // previous name is chosen instead of the current one. For example, previous
            // respin_reels_spin and current respin_reels_spin_intensive picks respin_reels_spin.
            var sound = GetSpinSoundByName(currentFeatureDTO.IsRespinFeatureFinsih && currentFeatureDTO.CurrentSpinSoundName != currentFeatureDTO.PreviousSpinSoundName
                             ? currentFeatureDTO.PreviousSpinSoundName
                             : currentFeatureDTO.CurrentSpinSoundName);

            // Stops a sound only once the respin has finished; during the respin this yields an
            // empty action.
            if (sound != null && currentFeatureDTO.IsRespinFeatureFinsih)
                return ActionPlans.Sounds.Stop(sound);
            else
                return new EmptyIntervalAction(0);
        }
        
        /// <summary>
        /// Returns the first SoundPlayerNode child of the node with this id; callers treat null as
        /// no sound.
        /// </summary>
        SoundPlayerNode GetSpinSoundByName(string name)
        {
            return _respinSpinSound.FindById(name)
                                   .GetFirstChild<SoundPlayerNode>();
        }
    }
}
