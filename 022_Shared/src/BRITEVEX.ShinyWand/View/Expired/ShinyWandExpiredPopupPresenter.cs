/*
 * Sets the popup description from the expiry model and shows the popup when the view opens.
 */
using JetBrains.Annotations;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Api.Model;

namespace BRITEVEX.ShinyWand.View.Expired
{
    [UsedImplicitly]
    public class ShinyWandExpiredPopupPresenter : PresenterBase<IShinyWandExpiredPopup>
    {
        private const string SingleWandTemplate = "Your Shiny Wand expired after {0} hours without being used.";
        private const string SeveralWandsTemplate = "Your {1} Shiny Wands expired after {0} hours without being used.";

        private ShinyWandExpiredModel _model = ShinyWandExpiredModel.Empty;

        public ShinyWandExpiredPopupPresenter(PresenterParameters parameters) : base(parameters)
        {
            View.Opened += OnOpened;
        }

        public void SetData(ShinyWandExpiredModel model)
        {
            _model = model;
            View.SetDescription(Describe(model));
        }

        public static string Describe(ShinyWandExpiredModel model)
        {
            // Hours are rounded to the nearest whole number with Math.Round's default to-even
            // rule. With Amount 3 and 47.6 hours, the text reads "Your 3 Shiny Wands expired after
            // 48 hours without being used." An Amount of 1 or less selects the single-wand text,
            // which leaves the amount out.
            var hours = (int)System.Math.Round(model.Duration.TotalHours);
            return string.Format(model.Amount > 1 ? SeveralWandsTemplate : SingleWandTemplate, hours, model.Amount);
        }

        private void OnOpened()
        {
            View.Show();
        }

        protected override void OnViewDispose()
        {
            View.Opened -= OnOpened;
            base.OnViewDispose();
        }
    }
}
