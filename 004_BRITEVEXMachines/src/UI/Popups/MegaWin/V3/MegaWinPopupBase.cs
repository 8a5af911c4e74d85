/*
 * Gives V3 win popups their shared behavior: filling the win amount text, closing on the back
 * button or on a touch outside the allowed areas, and playing an optional hide animation first. A
 * close goes through ClosePopup, then HidePopup, then DoClose. When the content container has a
 * HideElement state machine action, DoClose runs from that action's Done event instead. The touch
 * filter is added to the navigator root in OnShow and removed on dispose. An implicit conversion
 * wraps the popup in a MegaWinPopupHost for code that expects the older MegaWinPopupBase type.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
	public abstract class MegaWinPopupBase : PopupV3<MegaWinResult>
	{
		private const string ContentContainerName = "ContentContainer";
		private const string WinAmountTxtName = "WinAmountTxt";
		private const string HideElement = "HideElement";

		private readonly Navigator _navigator;
		private RectangularTouchFilter _touchFilter;
		/// <summary>
		/// Makes ClosePopup ignore every request after the first, such as a touch that arrives
		/// during the hide animation; nothing here resets it.
		/// </summary>
		private bool _closing;

		/// <summary>
		/// Set by ClosePopup before hiding, so the hide action's Done handler closes with the
		/// result of the request that started the close.
		/// </summary>
		protected MegaWinResult Result;

		protected readonly ControlNode ContentContainer;
		private readonly AbstractNode _winAmountTxt;

		protected MegaWinPopupBase(ContainerNode rootSceneObject, Navigator navigator,
			IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
		{
			_navigator = navigator;

			// Falls back to FindByControl on the scene when no node named ContentContainer is
			// found.
			ContentContainer = _sceneObject.BfSearch<ControlNode>(ContentContainerName) ?? _sceneObject.FindByControl();
			// The win text is searched inside the container when there is one, otherwise in the
			// whole scene.
			_winAmountTxt = (ContentContainer as AbstractNode ?? _sceneObject).BfSearch(WinAmountTxtName);

			var hideAction = ContentContainer != null ? ContentContainer.GetStateMachineAction(HideElement) : null;
			if (hideAction != null)
			{
				// Subscribed once at construction, so every completed hide animation ends in
				// DoClose with the Result stored at that time.
				hideAction.Done += () => DoClose(Result);
			}
		}

		public virtual void SetWinAmount(double value)
		{
			// When the scene has no WinAmountTxt node, the value is dropped silently.
			if (_winAmountTxt != null)
			{
				_winAmountTxt.ChangeText(GetWinAmountText(value));
			}
		}

		protected virtual string GetWinAmountText(double value)
		{
			// Formats with comma separators by default; subclasses override this to use another
			// format.
			return value.ToCommaSeparatedString();
		}

		public override void OnShow()
		{
			base.OnShow();
			AddTouchHook();
		}

		protected virtual void ClosePopup(MegaWinResult result)
		{
			if (_closing)
			{
				return;
			}

			_closing = true;
			Result = result;
			HidePopup();
		}

		protected virtual void HidePopup()
		{
			// With no container, or no HideElement action, there is nothing to animate, so the
			// popup closes at once.
			if (ContentContainer == null || ContentContainer.GetStateMachineAction(HideElement) == null)
			{
				DoClose(Result);
				return;
			}

			// DoClose is not called here; the HideElement action's Done handler, attached in the
			// constructor, calls it when the animation ends.
			ContentContainer.PostStateMachineEvent(HideElement);
		}

		protected override void OnBackButton()
		{
			ClosePopup(MegaWinResult.Close);
		}

		protected virtual RectangularTouchFilter CreateTouchFilter()
		{
			return new RectangularTouchFilter(Game, new Rectangle[0]);
		}

		private void AddTouchHook()
		{
			_touchFilter = CreateTouchFilter();
			// Any touch the filter reports as outside its allowed areas closes the popup with
			// MegaWinResult.Close, through the same guard as the back button.
			_touchFilter.TouchOutsideAllowedAreas += () => ClosePopup(MegaWinResult.Close);

			_navigator.Root.EventFilters.Add(_touchFilter);
		}

		private void RemoveTouchHook()
		{
			if (_touchFilter != null)
			{
				_navigator.Root.EventFilters.Remove(_touchFilter);
				_touchFilter = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The filter sits on the navigator root, not on this popup, so it is removed on
				// dispose; otherwise it would keep closing a disposed popup.
				RemoveTouchHook();
			}

			base.Dispose(disposing);
		}

		public static implicit operator BRITEVEX.Machines.UI.Popups.MegaWin.MegaWinPopupBase(MegaWinPopupBase popup)
		{
			// Null maps to null, and any other popup gets a new host object on each conversion.
			return popup == null ? null : new MegaWinPopupHost(popup);
		}
	}
}
