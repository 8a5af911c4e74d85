/*
 * Drives two free-spin indicators as one pair and keeps their counts in step. Only the indicator
 * at the current Position is shown. Show and Hide act on that active indicator and record whether
 * the pair is hidden. Changing Position while the pair is visible swaps which indicator is shown,
 * using the count that indicator already holds. The pair starts hidden at Primary, the enum's
 * default.
 */
using BRITEVEX.Contracts.Slots;

namespace BRITEVEX.Machines.Controllers
{
	public class FreespinIndicatorFacade
	{
		public enum IndicatorPosition
		{
			Primary,
			Secondary
		}

		private readonly IFreeSpinIndicator _primaryFreeSpinIndicator;
		private readonly IFreeSpinIndicator _secondaryFreeSpinIndicator;
		private IndicatorPosition _position;
		private bool _isHidden;

		public FreespinIndicatorFacade(IFreeSpinIndicator primaryFreeSpinIndicator, IFreeSpinIndicator secondaryFreeSpinIndicator)
		{
			_primaryFreeSpinIndicator = primaryFreeSpinIndicator;
			_secondaryFreeSpinIndicator = secondaryFreeSpinIndicator;
			_isHidden = true;
		}

		public IndicatorPosition Position
		{
			get { return _position; }
			set
			{
				// Assigning the position it already has returns early, so no indicator is shown or
				// hidden.
				if (_position == value)
				{
					return;
				}

				_position = value;
				ChangePosition(_position);
			}
		}

		public int Count
		{
			get { return _primaryFreeSpinIndicator.Count; }
			set
			{
				_primaryFreeSpinIndicator.Count = value;
				_secondaryFreeSpinIndicator.Count = value;
			}
		}

		public void Show(int count)
		{
			_isHidden = false;
			if (Position == IndicatorPosition.Primary)
			{
				_primaryFreeSpinIndicator.Show(count);
				// The inactive indicator only receives the count, so a later switch of position
				// shows it with the right number.
				_secondaryFreeSpinIndicator.Count = count;
			}
			else
			{
				_secondaryFreeSpinIndicator.Show(count);
				_primaryFreeSpinIndicator.Count = count;
			}
		}

		public void Hide()
		{
			_isHidden = true;
			if (Position == IndicatorPosition.Primary)
			{
				_primaryFreeSpinIndicator.Hide();
			}
			else
			{
				_secondaryFreeSpinIndicator.Hide();
			}
		}

		private void ChangePosition(IndicatorPosition position)
		{
			// While hidden, only the stored position changes, and the next Show uses it.
			if (_isHidden)
			{
				return;
			}

			// When EqualsBySceneObject reports a match, the swap is skipped; otherwise showing one
			// and hiding the other could act on the same view.
			if (_primaryFreeSpinIndicator.EqualsBySceneObject(_secondaryFreeSpinIndicator))
			{
				return;
			}

			if (position == IndicatorPosition.Primary)
			{
				_primaryFreeSpinIndicator.Show(_primaryFreeSpinIndicator.Count);
				_secondaryFreeSpinIndicator.Hide();
			}
			else
			{
				_secondaryFreeSpinIndicator.Show(_secondaryFreeSpinIndicator.Count);
				_primaryFreeSpinIndicator.Hide();
			}
		}
	}
}
