/*
 * Shared base for background anticipation presenters. It supplies default resource name patterns
 * and one helper that, for a single reel, walks the reel's line states. For each line it shows the
 * current reel's background anticipator and hides the one left over from the previous reel when
 * the two differ. Subclasses pick the reel event on which that helper runs.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Background
{
    public  abstract class BackgroundAnimationAnticipatorPresenterBase : AnimationAnticipatorReelPresenter
    {
        /// <summary>
        /// Used when the caller passes no patterns. The second and third formats drop the game
        /// field and reel placeholders.
        /// </summary>
        private static readonly string[] DefaultAnticipationPatterns = {
            "background_anticipator_{0}_gameField_{1}_reel_{2}",
            "background_anticipator_{0}_reel_{2}",
            "background_anticipator_{0}",
        };

        protected BackgroundAnimationAnticipatorPresenterBase(int[] anticipatorsIds = null, IReadOnlyList<string> anticipaterPatterns = null, bool isBackgroundHolderUsage = false)
            : base(anticipatorsIds, anticipaterPatterns ?? DefaultAnticipationPatterns, isBackgroundHolderUsage)
        {
        }

        protected void GetAnimByReelInternal(int gameFieldIndex, int reelIndex, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var animation = (AnticipationModelDto)featureBuilderViewInfo.CurrentFeatureViewDto;
		    // First throws if no event matches this game field and reel, so an event must exist
		    // for every reel this is called with.
		    var currentIconAnimations = animation.AnticipationEvents.First(
			    e => e.GameFieldIndex == gameFieldIndex &&
				    e.ReelIndex == reelIndex);

            // For reel 0 this looks for reel -1, which finds nothing, so every background on the
            // first reel is shown and nothing is hidden.
            var prevReelIconAnimation = animation.AnticipationEvents.FirstOrDefault(e => e.GameFieldIndex == gameFieldIndex &&
                e.ReelIndex == reelIndex - 1);

            // Show background for current reel and hide the one of the previous reel
            for (var i = 0; i < currentIconAnimations.States.Count; i++)
            {
                var anticipationId = currentIconAnimations.States[i].Background;
                // The previous reel's States is indexed with the same line index i, so it must
                // have at least as many entries as the current reel's.
                var prevReelAnticipationId = prevReelIconAnimation == null ? -1 : prevReelIconAnimation.States[i].Background;
                // Examples: current 3 and previous 3 does nothing, current 3 and previous -1 shows
                // 3, current -1 and previous 3 hides 3, current 5 and previous 3 shows 5 and hides
                // 3.
                if (anticipationId != -1 && prevReelAnticipationId != anticipationId)
                {
                    Show(anticipationId, currentIconAnimations.States[i].GameFieldIndex, i);
                }
                if (prevReelAnticipationId != -1 && anticipationId != prevReelAnticipationId && prevReelIconAnimation != null)
                {
                    Hide(prevReelAnticipationId, prevReelIconAnimation.States[i].GameFieldIndex, i);
                }
            }
        }
    }
}
