/*
 * Collapses any reel index into one of three anticipator slots before delegating to the default
 * model: first reel to 0, last reel to 2, all others to 1.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    internal class GiantWolfReelSoundModel : DefaultReelSoundModel
    {
        private readonly int _reelCount;

        public GiantWolfReelSoundModel(
			BaseSoundSceneObject[] stopReels, 
            BaseSoundSceneObject startSpin, 
            BaseSoundSceneObject win, 
			IList<BaseSoundSceneObject> anticipators, 
            BaseSoundSceneObject speedUp,
            int reelCount)
            : base(stopReels, startSpin, win, anticipators, speedUp)
        {
            _reelCount = reelCount;
        }

        public override BaseSoundSceneObject GetAnticipatorSound(int reel, int anticipator)
        {
            var middleReel = 1;

            // With 5 reels: reel 0 gives 0, reels 1 to 3 give 1, reel 4 gives 2. With one reel the
            // first branch wins, giving 0.
            if (reel == 0) middleReel = 0;
            else if (reel == _reelCount - 1) middleReel = 2;

            return base.GetAnticipatorSound(middleReel, anticipator);
        }
    }
}
