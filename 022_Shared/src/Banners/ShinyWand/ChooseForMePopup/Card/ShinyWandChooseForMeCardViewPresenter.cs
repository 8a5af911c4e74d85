/*
 * Presenter for one card in the choose-for-me popup. On construction it builds the card's visual
 * through the card view manager, gives the holder an id made from the card id and parents the
 * visual under it. SetData places the card from the calculator's result. Angle, scale, draw order
 * and Y are set at once, while X slides linearly from the popup's middle point to its target.
 * After the slide, a fixed delay triggers the view's transformation state.
 */
using System.Threading.Tasks;
using JetBrains.Annotations;
using SYDENOR.Common;
using SYDENOR.Common.Time;
using SYDENOR.Common.UI.Controls.V3.Factory;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.View.ChooseForMe.Card.Calculator;
using BRITEVEX.SlotoCardsV2.API.Card;

namespace BRITEVEX.ShinyWand.View.ChooseForMe.Card
{
	[UsedImplicitly]
	public class ShinyWandChooseForMeCardViewPresenter : PresenterBase<IShinyWandChooseForMeCardView>
	{
		/// <summary>
		/// The slide takes 700 ms and the transformation follows 1550 ms later, about 2.25 s after
		/// SetData starts.
		/// </summary>
		private const int AppearDurationMs = 700;
		private const int DelayBeforeTransformationMs = 1550;
		private const string IdTemplate = "card{0}";
		private readonly ShinyWandCardsPositionsCalculator _calculator;
		private readonly IDelayWrapper _delayWrapper;
		private readonly IAnimatorFactory _animatorFactory;
		
		public ShinyWandChooseForMeCardViewPresenter(PresenterParameters parameters,
            ShinyWandChooseForMeCardViewPresenterData cardViewData, IDelayWrapper delayWrapper, IAnimatorFactory animatorFactory) : base(parameters)
		{
		    _calculator = cardViewData.Calculator;
			_delayWrapper = delayWrapper;
			_animatorFactory = animatorFactory;
			InitCardView(cardViewData);
		}

		private void InitCardView(ShinyWandChooseForMeCardViewPresenterData cardViewData)
		{
			var cardViewManager = cardViewData.CardViewManager;
			var cardView = cardViewManager.CreateCardView();
			cardViewManager.SetupCardView(cardView, cardViewData.CardId, ExternalCardAvailability.Current, true);
			// Card 42 gets the id "card42".
			View.SetId(string.Format(IdTemplate, cardViewData.CardId));
			View.Holder.AddChild(cardView.RootNode);
		}
		
		public Task<Evtero.Unit> SetData(int position, int amount, int middlePoint)
		{
			return SetCardParameters(position, amount, middlePoint)
				.Then(SwitchToShiny);
		}

		private Task SetCardParameters(int position, int amount, int middlePoint)
		{
			var data = _calculator.Calculate(position, amount, middlePoint, View.Holder.BoundingRect.Size);
			ViewContainer.TransformModel.Angle = data.Angle;
			ViewContainer.TransformModel.Scale = data.Scale;
			ViewContainer.DrawOrder = data.DrawOrder;
			ViewContainer.TransformModel.PositionY = data.Position.Y;

			// Every card starts at middlePoint and ends at its own X, so the cards spread out from
			// the centre. The target X is truncated by the cast, so 312.8 becomes 312.
			return _animatorFactory.Create(ViewContainer.Game.FramePulse).LinearInterpolationAsync(AppearDurationMs, middlePoint, (int)data.Position.X, x =>
            {
				ViewContainer.TransformModel.PositionX = x;
            });
		}

		private void SwitchToShiny()
    	{
			_delayWrapper.Delay(DelayBeforeTransformationMs).Then(View.SwitchToShiny);
        }
	}
}
