/*
 * Supplies the stopped-reel sound lookup for sound anticipator presenters that are limited to a
 * given set of anticipator ids; only the trigger handling is left to subclasses.
 */
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Blocks.Position;
using BRITEVEX.Machines.Slots.Components.GameFieldView;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldView.Position;
using Linq.Extras;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.StoppedReelSound
{
    public abstract class StoppedReelSoundAnticipatorPresenterBase : BaseSoundAnticipatorStopReelPresenter
    {
        protected StoppedReelSoundAnticipatorPresenterBase(int[] anticipatorsIds) : base(anticipatorsIds)
        {
        }

        /// <summary>
        /// Looks up the inherited Sounds map by sound id first, then by reel index. An unknown
        /// sound id gives null instead of throwing, but the inner lookup by reel index has no
        /// guard.
        /// </summary>
        protected override SoundPlayerNode GetAnticipatorSoundObject(AnticipationEvent stoppedReelEvent, int soundOfStoppedSoundAnticipatorId, int stoppedReelIndex, int anticipatorId)
        {
            return Sounds.ContainsKey(soundOfStoppedSoundAnticipatorId)
                ? Sounds[soundOfStoppedSoundAnticipatorId][stoppedReelIndex]
                : null;
        }
    }
}
