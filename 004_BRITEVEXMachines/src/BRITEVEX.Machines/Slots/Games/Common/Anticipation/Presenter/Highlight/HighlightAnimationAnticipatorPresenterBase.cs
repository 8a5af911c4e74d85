/*
 * Shows or hides highlight anticipators per reel by comparing each state position on the current
 * reel with the same position on the previous reel of the same game field. A highlight that starts
 * on this reel is shown, one that ended or changed is hidden, and one that continues is left
 * alone, so it stays on across consecutive reels. Ids this presenter does not handle count as no
 * highlight.
 */
using System.Linq;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Highlight
{
    public abstract class HighlightAnimationAnticipatorPresenterBase : AnimationAnticipatorReelPresenter
    {
        /// <summary>
        /// Tried in order. For id 4 on reel 1, the first pattern yields
        /// "hightLight_anticipator_4_reel_1". If that node is absent, the shared
        /// "hightLight_anticipator_4" is used, so every reel's entry points to the same node.
        /// </summary>
        private static readonly string[] DefaultAnticipationPatterns = new []
        {
            "hightLight_anticipator_{0}_reel_{2}",
            "hightLight_anticipator_{0}"
        };

        /// <summary>
        /// A null pattern array falls back to the defaults; null ids mean every configured
        /// anticipator.
        /// </summary>
        protected HighlightAnimationAnticipatorPresenterBase(int[] anticipatorsIds = null, string[] reelPattern = null, 
            bool isBackGroundOrintation = false) : base(anticipatorsIds, reelPattern ?? DefaultAnticipationPatterns, isBackGroundOrintation)
        {
        }

        protected void GetAnimByReelInternal(int gameFieldIndex, int reelIndex,
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext)
        {
            // The cast throws InvalidCastException when the current view is not an
            // AnticipationModelDto; First throws when no event matches this game field and reel.
            var model = (AnticipationModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            var currentAnticipation = model.AnticipationEvents.First(e => e.GameFieldIndex == gameFieldIndex && e.ReelIndex == reelIndex);
            // On reel 0, or when the previous reel has no event, previousAnticipation is null and
            // every current highlight counts as new.
            var previousAnticipation = model.AnticipationEvents.
                FirstOrDefault(e => e.GameFieldIndex == gameFieldIndex && e.ReelIndex == reelIndex - 1); //-1 because we should check there was anticipation during previous reel spin
            
            // Previous states are read at the same position, so the previous event needs at least
            // as many states; the state index is passed as the reel index for the node lookup.
            for (var i = 0; i < currentAnticipation.States.Count; i++)
            {
                ShowSingleHighlight(currentAnticipation.States[i], previousAnticipation == null ? null : previousAnticipation.States[i], i);
                HideSingleHighlight(currentAnticipation.States[i], previousAnticipation == null ? null : previousAnticipation.States[i], i);
            }
        }

        private void ShowSingleHighlight(AnticipatorState currentState, AnticipatorState previousState, int stateIndex)
        {
            var currentId = GetAnticipatorId(currentState);
            var previousId = GetAnticipatorId(previousState);

            // Example: current 2 and previous 2 does nothing; current 2 and previous 3 shows 2
            // here while HideSingleHighlight hides 3.
            if (currentId != -1 && currentId != previousId) //Hightlight enabled during longer time depends on Highlight colour
            {
                Show(currentState.Highlight, currentState.GameFieldIndex, stateIndex);
            }
        }

        private void HideSingleHighlight(AnticipatorState currentState, AnticipatorState previousState, int stateIndex)
        {
            var currentId = GetAnticipatorId(currentState);
            var previousId = GetAnticipatorId(previousState);

            // The previous reel's highlight is hidden only when it ended or changed to another id;
            // a previous value of -1 hides nothing.
            if (previousId != -1 && previousId != currentId) //Hightlight enabled during longer time depends on Highlight colour
            {
                Hide(previousState.Highlight, previousState.GameFieldIndex, stateIndex);
            }
        }
        
        private int GetAnticipatorId(AnticipatorState state)
        {
            // -1 stands for no highlight; a null state or an id outside AnticipatorsIds maps to
            // it, and the getter throws if called before Init.
            if (state == null || !AnticipatorsIds.Contains(state.Highlight))
            {
                return -1;
            }

            return state.Highlight;
        }
    }
}
