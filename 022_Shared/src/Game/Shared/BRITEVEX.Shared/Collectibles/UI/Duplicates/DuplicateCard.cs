/*
 * List-row card that shows its selection flag as an animation: Shadow while selected and Up
 * otherwise. The animation is applied again after a click toggles the flag, after a canceled
 * touch, and on every SetData, so a reused row shows the state of the model it now holds.
 */
using Evtero;

using SYDENOR.Common.UI;
using SYDENOR.Common.View;

using BRITEVEX.Shared.Collectibles.UI.Card;
using BRITEVEX.Shared.Collectibles.ViewModel;

namespace BRITEVEX.Shared.Collectibles.UI.Duplicates
{
	public class DuplicateCard : CheckBoxCard
	{
		public DuplicateCard(Game game, UIFactory uiFactory)
			: base(game, uiFactory)
		{
		}

		protected override void OnCardClicked()
		{
			base.OnCardClicked();
			UpdateCheckStatus(View.CardViewModel.IsSelected);
		}

		protected override void OnCardCanceledTouch()
		{
			UpdateCheckStatus(View.CardViewModel.IsSelected);
		}

		public override void SetData(CardCheckViewModel view, int tag)
		{
			base.SetData(view, tag);
			UpdateCheckStatus(View.CardViewModel.IsSelected);
		}

		private void UpdateCheckStatus(bool isChecked)
		{
			if(isChecked)
			{
				View.RunAnimationForCardState(CardState.Shadow);
			} else
			{
				View.RunAnimationForCardState(CardState.Up);
			}
		}
	}
}
