/*
 * Base win popup that shows a formatted win amount and closes through an animation. ClosePopup
 * stores the result and posts HideElement to the content container; when that state's enter action
 * reports Done, DoClose hands back the stored result. The back button and any touch outside the
 * filter's allowed areas close with MegaWinResult.Close, and the filter is added to the navigator
 * root on show and removed on dispose.
 */
using SYDENOR.Common;
using SYDENOR.Common.Events.Types;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Ext;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Shared;
using RectangularTouchFilter = BRITEVEX.Shared.RectangularTouchFilter;

namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
	public abstract class MegaWinPopupBase : Popup<MegaWinResult>
	{
		private readonly Navigator _navigator;
		private RectangularTouchFilter _touchFilter;

		private SceneObject _contentContainer;
		private TextSceneObject _winAmountTxt;

		protected MegaWinResult Result;

		protected MegaWinPopupBase(
			SceneObject rootSceneObject,
			Navigator navigator
		) : base(rootSceneObject)
		{
			_navigator = navigator;
			
			// _contentContainer must already be set by InitializeComponents at this point, because
			// the constructor dereferences it.
			var hideElement = _contentContainer.StateMachine.FindStateById(FastString.Make("HideElement"));
			hideElement.EnterAction.Done += () =>
			{
				DoClose(Result);
			};
		}

		/// <summary>
		/// Leaves _navigator unset and hooks no HideElement handler.
		/// </summary>
		protected MegaWinPopupBase(SceneObject shell) : base(shell)
		{
		}

		protected override void InitializeComponents()
		{
			_contentContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ContentContainer"));
			_winAmountTxt = _contentContainer.FindById<TextSceneObject>(FastString.Make("WinAmountTxt"));

			base.InitializeComponents();
		}

		public virtual void SetWinAmount(double value)
		{
			_winAmountTxt.Text = value.ToCommaSeparatedString();
		}

		public override void OnShow()
		{
			AddTouchHook();
		}

		protected virtual void ClosePopup(MegaWinResult result)
		{
			// Stored before posting so that the Done handler closes with this result.
			Result = result;
			_contentContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
		}

		private void RemoveTouchHook()
		{
			_navigator.Root.EventFilters.Remove(_touchFilter);
		}

		protected override void OnBackButton()
		{
			ClosePopup(MegaWinResult.Close);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				RemoveTouchHook();
			}
			base.Dispose(disposing);
		}

		private void AddTouchHook()
		{
			_touchFilter = CreateTouchFilter();
			_touchFilter.TouchOutsideAllowedAreas += () => ClosePopup(MegaWinResult.Close);

			_navigator.Root.EventFilters.Add(_touchFilter);
		}

		protected virtual RectangularTouchFilter CreateTouchFilter()
		{
			// Overrides supply the allowed rectangles; this default passes none.
			return new RectangularTouchFilter(new Rectangle[0]);
		}
	}
}
