/*
 * Aggregate bottom panel promotions view. It exposes the boosters, white wedges and bonus
 * sub-views, a dispatcher, a frame pulse and the mega bonanza container, with a touch-hook cancel
 * event and a single HideAll call.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using System;

    using Evtero;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;

    using BRITEVEX.Arena.Panels.UI;

    public interface IBottomPanelPromotionsView
    {
        event Action TouchHookCancelled;

        PanelDispatcher Dispatcher { get; }

        IFramePulse FramePulse { get; }

        IBoostersPromotionView BoostersPromotionView { get; }

        IWhiteWedgesPromotionView WhiteWedgesPromotionView { get; }

        IBonusPromotionView BonusPromotionView { get; }

        WidgetNode MegaBonanzaContainer { get; }

        void HideAll();
    }
}
