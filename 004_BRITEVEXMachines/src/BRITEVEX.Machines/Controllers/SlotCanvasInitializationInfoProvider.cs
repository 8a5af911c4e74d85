/*
 * Lists the twelve canvas layers of the slot screen. Each entry has a numeric layer id taken from
 * the Layer enum, a view name, the game of the given view and a flag. A new list is built on every
 * call.
 */
using System.Collections.Generic;
using SYDENOR.Common.View.CanvasFactory;
using BRITEVEX.Machines.Utils;
using Evtero.Components;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Controllers
{
    public static class SlotCanvasInitializationInfoProvider
    {
        public static IEnumerable<CanvasInitializationInfo> GetInfo(ContainerNode gameView)
        {
            // The flag is false only for FeatureTopMost, Popups and FreeSpinIntro. BottomPanel and
            // BottomPanelNotification share one view name, and FreeSpinIntro uses the reel
            // container's view name, so view names are not unique per layer.
            return new List<CanvasInitializationInfo>
            {
                new CanvasInitializationInfo((int) Layer.ReelContainer, "SlotController.GameWrapperView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.Jackpot, "SlotController.JackpotView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.BottomPanel, "SlotController.BottomPanelView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.Cashback, "SlotController.CashbackView",gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.TopMost, "SlotController.TopMostView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.FeatureTopMost, "SlotController.FeatureTopMostView", gameView.Game, false),
                new CanvasInitializationInfo((int) Layer.BottomPanelNotification, "SlotController.BottomPanelView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.LeftBar, "SlotController.LeftPanelView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.Notification, "SlotController.NotificationView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.NotificationTopMost, "SlotController.NotificationTopMostView", gameView.Game, true),
                new CanvasInitializationInfo((int) Layer.Popups, "SlotController.PopupsView", gameView.Game, false),
                new CanvasInitializationInfo((int) Layer.FreeSpinIntro, "SlotController.ReelContainerView", gameView.Game, false)
            };
        }

    }
}
