/*
 * Picks a stop-reel sound by counting how many times the same anticipator has claimed a stop sound
 * on this reel and on the reels before it. Successive reels of one series can then play successive
 * sounds. The lookup uses the inherited Sounds map, keyed first by anticipator id and then by
 * order index. It yields null when either level is absent or null.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.StoppedOrderReelSound
{
    public abstract class StoppedOrderReelSoundAnticipatorPresenterBase : BaseSoundAnticipatorStopReelPresenter
    {
        protected StoppedOrderReelSoundAnticipatorPresenterBase(int[] anticipatorsIds) : base(anticipatorsIds)
        {
        }

        protected override SoundPlayerNode GetAnticipatorSoundObject(AnticipationEvent stoppedReelEvent, 
            int soundOfStoppedSoundAnticipatorId, int stoppedReelIndex, int anticipatorId)
        {
            // Example: SoundStopReel values [3, -1, 3] with stoppedReelIndex 2 and id 3 count reel
            // 2 and reel 0, giving order index 1.
            var orderIndex = GetOrderIndex(stoppedReelEvent.States, stoppedReelIndex, anticipatorId);
            
            return Sounds.ContainsKey(anticipatorId) 
                && Sounds[anticipatorId] != null 
                && Sounds[anticipatorId].ContainsKey(orderIndex) 
                && Sounds[anticipatorId][orderIndex] != null
                ? Sounds[anticipatorId][orderIndex]
                : null;
        }
        
        /// <summary>
        /// GetOrderIndex in serie. Serie - this same anticipation StopReelSoundId
        /// </summary>
        private int GetOrderIndex(List<AnticipatorState> states, int stoppedReelIndex, int andicipatorId)
        {
            // Starts at -1 so the first match yields 0. If no reel up to stoppedReelIndex carries
            // the id, the result stays -1 and the lookup returns null unless the map has a -1 key.
            var orderIndex = -1;

            // Walks from the stopped reel back to reel 0, so states must have at least
            // stoppedReelIndex + 1 entries.
            for (var i = stoppedReelIndex; i >= 0; i--)
            {
                var soundStopReel = states[i].SoundStopReel;
                
                if (soundStopReel == -1)
                {
                    continue;
                }

                if (soundStopReel == andicipatorId)
                {
                    orderIndex++;
                }
            }

            return orderIndex;
        }
    }
}
