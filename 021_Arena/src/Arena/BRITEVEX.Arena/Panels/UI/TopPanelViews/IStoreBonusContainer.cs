/*
 * Holds the store bonus indicator node, the level promo control, and two promotion back texts for
 * odd and even cases.
 */
namespace BRITEVEX.Arena.Panels.UI.TopPanelViews
{
    using Evtero.Scene.V3;

    public interface IStoreBonusContainer
    {
        void SetStoreBonusIndication(AbstractNode storeBonusIndicator);

        ControlNode LevelPromo { get; }

        string PromotionTextBackOdd { get; }

        string PromotionTextBackEven { get; }
    }
}
