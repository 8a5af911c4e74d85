/*
 * Base for the in-app popups. It holds the message model, the bottom strip, the timer ribbon and
 * the image rect that subclasses fill in, and turns the back button, taps and timer ticks into
 * popup results. InitBottomDescriptionInternal is called by a subclass once both controls exist.
 * It picks the ribbon timer, the bottom timer or neither, shows or hides the fine print, and lets
 * the subclass place the strip. OnTimerTick refreshes whichever timer controls exist and closes
 * the popup once less than a second remains.
 */
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.InApp.API.Model;
using System;

namespace BRITEVEX.Shared.InApp.Views
{
    public abstract class InAppPopupBase : PopupV3<InAppPopupResult>
    {
        protected bool IsCloseOnTap;
        protected InAppBottomDescriptionControl BottomDescriptionControl;
        protected InAppTimerRibbonOfPopup InAppTimerRibbon;
        protected UserMessageModel MessageInfo;
        protected Rectangle InAppImageRect;

        protected InAppPopupBase(ContainerNode rootSceneObject, IHierarchicContentManager contentManager, bool isCloseOnTap = false)
            : base(rootSceneObject, contentManager)
        {
            IsCloseOnTap = isCloseOnTap;
            TouchEvent += OnTap;
        }

        /// <summary>
        /// True only when the message asks for no close button and tap-to-close is on; with no
        /// message it is false. Subclasses may override this, as the user-details popup does.
        /// </summary>
        protected virtual bool IsWithoutCloseButton => (MessageInfo?.Data.WithoutCloseButton ?? false) && IsCloseOnTap;

        protected override void OnBackButton()
        {
            // When there is no close button the back button is ignored, leaving taps and the
            // popup's other close paths.
            if (IsWithoutCloseButton)
            {
                return;
            }
            DoClose(InAppPopupResult.Close);
        }

        protected void OnTap(WidgetNode widgetNode, AbstractTouchEvent abstractTouchEvent)
        {
            // Only the lifting phase of a touch closes the popup. The result carries the touch
            // location and InAppImageRect, which stays default until a subclass sets it.
            if (abstractTouchEvent is UpEvent && IsCloseOnTap)
            {
                DoClose(InAppPopupResult.WithTouchPointAndSize(abstractTouchEvent.Touch.Location, InAppImageRect));
            }
        }

        protected virtual void InitBottomDescriptionInternal()
        {
            // Returns quietly until a subclass has created the strip; a missing message hides both
            // of its parts.
            if (BottomDescriptionControl == null)
            {
                return;
            }
            if (MessageInfo == null)
            {
                BottomDescriptionControl.TxtInfo_Hide();
                BottomDescriptionControl.Timer_Hide();
                return;
            }
            // The timer is set up first; the position step that follows reads the same
            // IsTimerEnabled2 flag to decide which control stays visible.
            InitTimer();
            InitFinePrint();
            SetBottomDescriptionPosition();
        }

        protected virtual void SetBottomDescriptionPosition()
        {
        }

        private void InitFinePrint()
        {
            if (string.IsNullOrEmpty(MessageInfo.Data.FinePrint))
            {
                BottomDescriptionControl.TxtInfo_Hide();
                return;
            }
            BottomDescriptionControl.TxtInfo_ShowText();
            BottomDescriptionControl.SetFinePrint(MessageInfo.Data.FinePrint);
        }

        private void InitTimer()
        {
            // IsTimerEnabled2 takes precedence over IsTimerEnabled. An expiration two hours ahead
            // gives a two-hour span, and one already past gives a negative span.
            if (MessageInfo.Data.IsTimerEnabled2)
            {
                InAppTimerRibbon.SetTimerDescription(MessageInfo.Data.TimerText);
                InAppTimerRibbon.SetTimerColor(MessageInfo.Data.RibbonColor);
                TimeSpan secondsLeft = MessageInfo.Expiration - DateTime.UtcNow;
                InAppTimerRibbon.UpdateTimer(secondsLeft);
            }
            else if (MessageInfo.Data.IsTimerEnabled)
            {
                BottomDescriptionControl.Timer_ShowTimer();
                BottomDescriptionControl.SetTimerDescription(MessageInfo.Data.TimerText);
                TimeSpan secondsLeft = MessageInfo.Expiration - DateTime.UtcNow;
                BottomDescriptionControl.UpdateTimer(secondsLeft);
            }
            else
            {
                // With neither flag set, both the strip timer and the ribbon are hidden.
                BottomDescriptionControl.Timer_Hide();
                InAppTimerRibbon.TimerRibbon_Hide();
            }
        }

        public void OnTimerTick()
        {
            // MessageInfo must be set. With 0.4 s left, TotalSeconds is below 1 and the popup
            // closes; a negative span closes it too.
            TimeSpan secondsLeft = MessageInfo.Expiration - DateTime.UtcNow;
            BottomDescriptionControl?.UpdateTimer(secondsLeft);
            InAppTimerRibbon?.UpdateTimer(secondsLeft);
            if (secondsLeft.TotalSeconds < 1)
            {
                DoClose(InAppPopupResult.Close);
            }
        }

        protected override void Dispose(bool disposing)
        {
            TouchEvent -= OnTap;
            base.Dispose(disposing);
        }
    }
}
