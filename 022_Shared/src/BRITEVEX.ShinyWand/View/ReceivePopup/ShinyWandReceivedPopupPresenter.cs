/*
 * Presents the popup with the wand count and countdown. It owns an indication presenter built on
 * the same view and chooses regular or no-cards mode. It turns button events into a close with
 * Accept or Close. PopupShown is raised each time the view opens, after Show.
 */
using System;
using JetBrains.Annotations;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using BRITEVEX.ShinyWand.View.Indication;

namespace BRITEVEX.ShinyWand.View.ReceivePopup
{
    [UsedImplicitly]
    public class ShinyWandReceivedPopupPresenter : PresenterBase<IShinyWandReceivedPopup>
    {
        public event Action PopupShown = () => { };

        private readonly ShinyWandIndicationPresenter _indicationPresenter;
        private ShinyWandAlbumsInfoModel _albumInfo = ShinyWandAlbumsInfoModel.Empty;

        public ShinyWandReceivedPopupPresenter(PresenterParameters parameters, IPresenterFactory presenterFactory)
            : base(parameters)
        {
            _indicationPresenter = presenterFactory.Create<ShinyWandIndicationPresenter, IShinyWandIndication>(View);
            View.Opened += OnOpened;
            View.UseNow += OnUseNow;
            View.CollectOrLater += OnCollectOrLater;
        }

        private bool CanApply
        {
            // Applying is possible only when the status is AvailableForApply and there are wands.
            // SetData and OnUseNow both use this check.
            get { return _albumInfo.Status == ShinyWandStatus.AvailableForApply && _albumInfo.HasWands; }
        }

        public void SetData(ShinyWandAlbumsInfoModel albumInfo)
        {
            _albumInfo = albumInfo;
            _indicationPresenter.SetData(albumInfo);

            if (CanApply)
            {
                View.SetRegularMode();
            }
            else
            {
                View.SetNoCardsMode();
            }

            var hoursLeft = (albumInfo.Expiration - DateTime.UtcNow).TotalHours;
            // Remaining hours round up, so 2.1 hours left shows 3 and a past expiration shows 0.
            View.SetHours(hoursLeft > 0 ? (int)Math.Ceiling(hoursLeft) : 0);
        }

        private void OnOpened()
        {
            View.Show();
            PopupShown();
        }

        private void OnUseNow()
        {
            // Use-now falls back to Close when applying is no longer possible, such as in no-cards
            // mode where the button is hidden.
            View.CloseWithResult(CanApply ? ShinyWandResult.Accept : ShinyWandResult.Close);
        }

        private void OnCollectOrLater()
        {
            View.CollectShinyWand();
            View.CloseWithResult(ShinyWandResult.Close);
        }

        protected override void OnViewDispose()
        {
            View.Opened -= OnOpened;
            View.UseNow -= OnUseNow;
            View.CollectOrLater -= OnCollectOrLater;
            base.OnViewDispose();
        }
    }
}
