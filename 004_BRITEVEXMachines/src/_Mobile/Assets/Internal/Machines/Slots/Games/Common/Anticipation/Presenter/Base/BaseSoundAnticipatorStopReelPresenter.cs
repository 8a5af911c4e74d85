/*
 * Plays per-reel stop sounds for a fixed set of anticipator ids. Init looks up sound nodes in the
 * scene source by names built from anticipator id and reel index, moves them under the anticipator
 * render object, and stores them by anticipator id and then reel index. For each stopped reel,
 * EachReelAnimInternal decides whether this is the last reel and builds a series of play actions
 * for the anticipators whose state names them. StartAnim does nothing, and EndAnim detaches and
 * disposes every stored sound and empties the map, so Init must run again before the presenter is
 * reused.
 */
using System.Collections.Generic;
using System.Linq;

using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;

using SYDENOR.Common.Logging;

using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Utils;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base
{
    using SpinViewInfo = IFeatureBuilderViewInfo;

    public abstract class BaseSoundAnticipatorStopReelPresenter : BaseAnticipatorReelPresenter
    {
        /// <summary>
        /// Must not be null, because the constructor reads its Length.
        /// </summary>
        protected readonly int[] AnticipatorsIds;
        /// <summary>
        /// Outer key is the anticipator id and inner key is the reel index. It is filled by Init
        /// and emptied by Dispose.
        /// </summary>
        protected readonly Dictionary<int, Dictionary<int, SoundNode>> Sounds;

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("BaseSoundAnticipatorStopReelPresenter");

        protected BaseSoundAnticipatorStopReelPresenter(int[] anticipatorsIds) : base(false)
        {
            AnticipatorsIds = anticipatorsIds;

            Sounds = new Dictionary<int, Dictionary<int, SoundNode>>(AnticipatorsIds.Length);
        }

        public override AbstractIntervalAction StartAnim(SpinViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Nothing is prepared at the start, because sounds are triggered per reel stop.
            return new EmptyIntervalAction();
        }

        public override AbstractIntervalAction EndAnim(SpinViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Cleanup is wrapped as an action, so it runs when the end sequence executes and not
            // when EndAnim is called.
            return new FuncIntervalAction(Dispose);
        }

        public override void Init(BaseAnticipatorInitContext context)
        {
            base.Init(context);

            InitializeSounds(context.AnticipationResourceConfigs, context.SceneObjectSource);
        }

        protected virtual AbstractIntervalAction EachReelAnimInternal(int gameFieldIndex, int stoppedReelIndex, SpinViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var animation = (AnticipationModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            
            // Takes the last event in list order across all game fields. Because the builder adds
            // events reel by reel, this is the highest reel. With no events, isLastReelStopped
            // stays false.
            var lastAnticipationEvent = animation.AnticipationEvents.LastOrDefault();
            var isLastReelStopped = false;
            if (lastAnticipationEvent != null)
            {
                // Only the reel index is compared, not the game field.
                isLastReelStopped = lastAnticipationEvent.ReelIndex == stoppedReelIndex;
            }

            return PlaySoundByReel(gameFieldIndex, stoppedReelIndex, isLastReelStopped, featureBuilderViewInfo, actionFeatureContext);
        }

        protected void InitializeSounds(IReadOnlyList<AnticipationResourceConfig> anticipationResourceConfigs, AbstractNode sceneObjectSource)
        {
            // With no source or no configs nothing is loaded and Sounds stays empty.
            if (sceneObjectSource == null || anticipationResourceConfigs == null || anticipationResourceConfigs.Count == 0)
            {
                return;
            }

            foreach (var anticipatorId in AnticipatorsIds)
            {
                // The inner map is created before the config check, so an id without a config
                // still gets an empty entry.
                Sounds.AddIfKeyNotExists(anticipatorId, new Dictionary<int, SoundNode>());
                var reelConfig = anticipationResourceConfigs.FirstOrDefault(e => e.AnticipatorId == anticipatorId);
                if (reelConfig == null)
                {
                    Log.Error(LogCategory.Machine, $"AnticipationResourceConfig for {anticipatorId} not found");
                    // This is a return, not a continue: ids after the missing one are not loaded
                    // at all.
                    return;
                }
                AddSoundForReelIndexes(sceneObjectSource, anticipatorId, reelConfig);
            }
        }

        protected void AddSound(int anticipatorId, int reelIndex, SoundNode sound)
        {
            Sounds[anticipatorId].AddIfKeyNotExists(reelIndex, sound);
            AddToHolder(sound);
        }

        protected virtual SoundPlayerNode GetAnticipatorSoundObject(AnticipationEvent stoppedReelEvent, int soundOfStoppedSoundAnticipatorId, int stoppedReelIndex, int anticipatorId)
        {
            return Sounds[soundOfStoppedSoundAnticipatorId][stoppedReelIndex];
        }

        private void AddSoundForReelIndexes(AbstractNode node, int anticipatorId, AnticipationResourceConfig anticipationResourceConfig)
        {
            foreach(var anticipationReelIndex in anticipationResourceConfig.AnticipationReelIndexes)
            {
                // Example: anticipator 7 on reel 2 looks for "sound_anticipator_7_reel_2".
                var resourcePath = $"sound_anticipator_{anticipationResourceConfig.AnticipatorId}_reel_{anticipationReelIndex}";

                var resource = node.BfSearch(resourcePath);
                if(resource == null)
                {
                    Log.Error(LogCategory.Machine | LogCategory.Resources, $"Anticipation resource {resourcePath} not found");
                    // A missing node ends loading for the remaining reel indexes of this config as
                    // well.
                    return;
                }
                AddSoundAnticipatorForReelIndex(resource, anticipatorId, anticipationReelIndex);
            }
        }

        private bool AddSoundAnticipatorForReelIndex(AbstractNode resource, int anticipatorId, int reelIndex)
        {
            var added = false;
            var node = resource;
            // A node that is itself a player is stored as is. Otherwise the first player found by
            // type under it is used. If neither exists, nothing is stored and the method returns
            // false.
            if (node is SoundPlayerNode)
            {
                AddSound(anticipatorId, reelIndex, (SoundNode)(object)node);
                added = true;
            }
            else if (resource.Children.Any())
            {
                var soundNode = resource.FindByType<SoundPlayerNode>().FirstOrDefault();
                if (soundNode != null)
                {
                    AddSound(anticipatorId, reelIndex, (SoundNode)(object)soundNode);
                    added = true;
                }
            }
            return added;
        }

        private AbstractIntervalAction PlaySoundByReel(int gameFieldIndex, int stoppedReelIndex, bool isLastReelStopped, SpinViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var builder = SeriesActionBuilder.CreateActionBuilder();

            var animation = (AnticipationModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            foreach (var anticipatorId in AnticipatorsIds)
            {
                // Events whose AnticipatorId is -1 match every id in AnticipatorsIds.
                var anticipationEvent = animation.AnticipationEvents
                    .FirstOrDefault(e => e.GameFieldIndex == gameFieldIndex && e.ReelIndex == stoppedReelIndex && CheckAnticipatorIdIfActual(e, anticipatorId));

                if (anticipationEvent != null)
                {
                    var soundOfStoppedSoundAnticipatorId = anticipationEvent.States[stoppedReelIndex].SoundStopReel;

                    // A sound plays only on the loop pass for the id the state names. For example,
                    // with ids {3, 5} and SoundStopReel 5, only the pass for 5 plays.
                    if (soundOfStoppedSoundAnticipatorId != -1 && anticipatorId == soundOfStoppedSoundAnticipatorId)
                    {
                        // Indexes Sounds directly by default, so a missing anticipator or reel
                        // entry throws a key-not-found exception.
                        var soundNode = GetAnticipatorSoundObject(anticipationEvent, soundOfStoppedSoundAnticipatorId, stoppedReelIndex, anticipatorId);

                        if (soundNode != null)
                        {
                            // Sounds for several anticipators on the same reel are chained in
                            // series, in the order of AnticipatorsIds.
                            builder.Add(PlaySoundCore(soundNode, isLastReelStopped));
                        }
                    }
                }
            }

            return builder.Build();
        }

        private static bool CheckAnticipatorIdIfActual(AnticipationEvent e, int anticipatorId)
        {
            return e.AnticipatorId == -1 || e.AnticipatorId == anticipatorId;
        }

        private AbstractIntervalAction PlaySoundCore(SoundPlayerNode sound, bool isLastReelStopped)
        {
            if (!isLastReelStopped)
            {
                // On earlier reels the sound is started and the action does not wait for it to
                // finish.
                return new FuncIntervalAction(() => sound.Play());
            }

            // If it is last reel that stopped we want to stop animation once sound is finished
            return new PlaySoundOnceAction(() => sound);
        }

        private void AddToHolder(SoundNode sound)
        {
            if (sound == null)
            {
                return;
            }
            
            // The node is first detached from its scene source parent and then added under the
            // render object, which must be a ContainerNode for the cast to succeed.
            if (sound.Parent != null)
            {
                sound.Parent.RemoveChild(sound, ComponentRemoveMode.Parent);
            }
            ((ContainerNode)AnticipatorsRenderObject).AddChild(sound);
        }

        private void Dispose()
        {
            // Each sound is detached only if it still has a parent, then disposed.
            foreach (var anticipator in Sounds)
            {
                foreach (var sound in anticipator.Value)
                {
                    if (sound.Value.Parent != null)
                    {
                        ((ContainerNode)AnticipatorsRenderObject).RemoveChild(sound.Value, ComponentRemoveMode.Parent);
                    }
                    sound.Value.DisposeIfNotNull();
                }
            }
            // Clearing means a second EndAnim finds nothing to dispose, and the sounds can be
            // played again only after a new Init.
            Sounds.Clear();
        }

    }
}
