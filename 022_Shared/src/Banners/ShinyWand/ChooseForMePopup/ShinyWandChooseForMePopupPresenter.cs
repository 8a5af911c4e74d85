/*
 * Presenter for the choose-for-me popup. SetData must run before the view opens. It orders the
 * expired model's cards through the calculator, creates one card presenter per supplied card view
 * and adds each one under the popup's cards container. When the view opens, the popup's show is
 * posted and all cards animate into place in parallel. After every slide finishes, the wand
 * animation plays. The collect button hides the popup and then closes it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI.Controls.V3.Factory;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.View.ChooseForMe.Card;
using BRITEVEX.ShinyWand.View.ChooseForMe.Card.Calculator;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.View.ChooseForMe
{
	[UsedImplicitly]
	public class ShinyWandChooseForMePopupPresenter : PresenterBase<IShinyWandChooseForMePopup>
	{
		private readonly IExternalCardViewManager _cardViewManager;
		private readonly IPresenterFactory _presenterFactory;
		private readonly ShinyWandCardsPositionsCalculator _calculator;
		/// <summary>
		/// Starts empty, so if the view opens before SetData no cards animate. Task.WhenAll over
		/// nothing completes at once, and control goes straight to the wand animation.
		/// </summary>
		private ShinyWandChooseForMeCardViewPresenter[] _presenters = new ShinyWandChooseForMeCardViewPresenter[]{};

		public ShinyWandChooseForMePopupPresenter(PresenterParameters parameters, IExternalCardViewManager cardViewManager, IPresenterFactory presenterFactory,
            ShinyWandCardsPositionsCalculator calculator) : base(parameters)
		{
			_cardViewManager = cardViewManager;
			_presenterFactory = presenterFactory;
			_calculator = calculator;
			View.Opened += OnOpened;
			View.SeeInAlbumClicked += OnSeeInAlbumClicked;
		}

		public void SetData(ShinyWandExpiredModel expiredModel, ShinyWandChooseForMeCardView[] cardViews, AlbumStateAndConfig cardsConfig)
		{
			var positions = _calculator.CalculateAndSort(expiredModel.Cards, cardsConfig);
			var cardParameters = new List<ShinyWandChooseForMeCardViewPresenter>();
			for (int i = 0; i < cardViews.Length; i++)
			{
				// The i-th entry of the calculator's sorted result becomes the card id for the
				// i-th view.
				int cardId = positions[i];
				var cardView = cardViews[i];
				var cardParameter = new ShinyWandChooseForMeCardViewPresenterData(_cardViewManager, _calculator, cardId);
				var presenter = _presenterFactory.CreateWithParam<ShinyWandChooseForMeCardViewPresenter, ShinyWandChooseForMeCardView, ShinyWandChooseForMeCardViewPresenterData>(cardView, cardParameter);
				View.CardsContainer.AddChild(presenter.ViewContainer);
				cardParameters.Add(presenter);
			}

			_presenters = cardParameters.ToArray();
		}

		private void OnOpened()
		{
			RunShowingAnimation().Then(TransformCards);
		}

		private Task RunShowingAnimation()
		{	
			// Show is not awaited, so the cards start sliding while the popup's show state runs.
			View.Show();
			int amount = _presenters.Length;
			// Uses integer division, so a container 901 wide gives 450.
			int middlePoint = View.CardsContainer.BoundingRect.Width/2;
			// Positions are 1-based: three cards get positions 1, 2 and 3, each with an amount of
			// 3.
			return Task.WhenAll(_presenters.Select((presenter, i) => presenter.SetData(i + 1, amount, middlePoint)));
		}

		private void TransformCards()
		{
			View.ShowWandAnimation();
		}

		private void OnSeeInAlbumClicked()
        {
	        View.Hide()
		        .Then(View.ClosePopup);
        }

		protected override void OnViewDispose()
		{
			View.Opened -= OnOpened;
			View.SeeInAlbumClicked -= OnSeeInAlbumClicked;
			base.OnViewDispose();
		}
	}
}
