/*
 * Holds the loading indicators for an overlay and shows at most one of them at a time. The regular
 * indicator is created in the constructor and is always present. The inner-circle indicator is
 * created on the first InnerCircle request and kept afterwards. SetState hides both before showing
 * the requested one, and falls back to the regular indicator when the inner-circle one cannot be
 * created. WithText, Reset and Cancel go to every indicator that exists, whether or not it is
 * shown.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.View;
using XLog;

namespace BRITEVEX.CommonViews.Overlays
{
    public class LoadingIndicatorContainer : WidgetNode, ICancellable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("LoadingIndicatorContainer");

        private readonly IUIFactory _uiFactory;
        private readonly RegularLoadingIndicator _regularLoadingIndicator;
        private InnerCircleLoadingIndicator _innerCircleLoadingIndicator;

        public LoadingIndicatorContainer(Game game, IUIFactory uiFactory)
            : base(game)
        {
            _uiFactory = uiFactory;
            _regularLoadingIndicator = _uiFactory.CreateAndInitialize<RegularLoadingIndicator>();
            AddChild(_regularLoadingIndicator);

            // The container starts with nothing shown, and SetState decides which indicator
            // appears.
            HideAll();
        }

        private bool HasInnerCircleView => _innerCircleLoadingIndicator != null;

        public void SetState(LoadingOverlayState overlayState)
        {
            HideAll();
            // Any state other than Regular or InnerCircle matches no case, which leaves both
            // indicators hidden.
            switch (overlayState)
            {
                case LoadingOverlayState.Regular:
                    ShowRegularView();
                    break;
                case LoadingOverlayState.InnerCircle:
                    ShowInnerCircleView();
                    break;
            }
        }

        private void HideAll()
        {
            if (_innerCircleLoadingIndicator != null)
                _innerCircleLoadingIndicator.Hidden = true;
            _regularLoadingIndicator.Hidden = true;
        }

        private void ShowInnerCircleView()
        {
            if (!HasInnerCircleView)
            {
                // A failed creation leaves the field null. This request then falls back to the
                // regular indicator below, and the next InnerCircle request tries the creation
                // again.
                try
                {
                    _innerCircleLoadingIndicator = _uiFactory.CreateAndInitialize<InnerCircleLoadingIndicator>();
                    AddChild(_innerCircleLoadingIndicator);
                }
                catch (Exception ex)
                {
                    Log.Error($"Can't create InnerCircleLoadingIndicator", ex);
                }
            }

            if (HasInnerCircleView)
                _innerCircleLoadingIndicator.Hidden = false;
            else
                _regularLoadingIndicator.Hidden = false;
        }

        private void ShowRegularView()
        {
            _regularLoadingIndicator.Hidden = false;
        }

        public void WithText(int delayShowing)
        {
            // Forwarding to both indicators keeps their text visibility in step if SetState later
            // switches between them.
            if (HasInnerCircleView)
                _innerCircleLoadingIndicator.WithText(delayShowing);
            _regularLoadingIndicator.WithText(delayShowing);
        }

        public void SetPosition(Vector2D position)
        {
            TransformModel.Position = position;
        }

        public void Reset()
        {
            if (HasInnerCircleView)
                _innerCircleLoadingIndicator.Reset();
            _regularLoadingIndicator.Reset();
        }

        public void Cancel()
        {
            if (HasInnerCircleView)
                _innerCircleLoadingIndicator.Cancel();
            _regularLoadingIndicator.Cancel();
        }
    }
}
