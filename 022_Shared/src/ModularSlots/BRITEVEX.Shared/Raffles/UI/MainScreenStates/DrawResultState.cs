/*
 * Picks one raffle draw result and sets up the main screen's buttons, raffle styling and last-draw
 * animation for it. SetModel caches the model's results in ascending DrawTime order, and Enter
 * reads that cached array. The result chosen decides whether the collect button reads Collect or
 * Ok.
 */
using System.Linq;
using SYDENOR.Common;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
    public class DrawResultState : MainScreenState
    {
        private DrawResult[] _drawResults;

        public override void SetModel(IRafflesModel model)
        {
            // Sorting oldest to newest lets LastOrDefault in Enter pick the most recent draw.
            _drawResults = model.GetDrawResults().OrderBy(r => r.DrawTime).ToArray();
        }

        public override void Enter()
        {
            View.ButtonsCount_BtnDisable();
            View.BtnFeelingLucky_BtnSeeFullResult();

            // The fallback order is the result already on the view, then the newest uncollected
            // draw, then the newest draw of any state, then a new empty DrawResult. For example,
            // draws at times 1, 2 and 3 where only draw 2 is uncollected give draw 2.
            var drawResult = View.DrawResult ?? _drawResults.LastOrDefault(r => !r.Collected) ?? _drawResults.LastOrDefault() ?? new DrawResult();
            if (drawResult.Collected)
            {
                View.BtnCollect_BtnOk();
            }
            else
            {
                View.BtnCollect_BtnCollect();
            }

            // The view is filled from the result only when its type is not Invalid, but the golden
            // or silver styling below is always applied.
            if (drawResult.RaffleType != RaffleType.Invalid)
            {
                View.SetupFromDrawResult(drawResult);
            }

            if (drawResult.RaffleType == RaffleType.Golden)
            {
                View.SetupForGoldenRaffle();
            }
            else
            {
                View.SetupForSilverRaffle();
            }
            
            View.MainScene_SeeLastDrawAnimation();
        }

        public override void OnExit()
        {
            // Replaces the base reset of the info buttons with a call to ShowDrawResult passing
            // null.
            View.ShowDrawResult(null);
        }

        protected override void OnInit()
        {
        }
    }
}
