/*
 * Contract for something that can show and hide a golden bonus indication.
 */
namespace BRITEVEX.SlotoCards.GoldenBonus
{
    public interface IGoldenBonusIndication
    {
        void ShowGoldenBonusIndication();
        void HideGoldenBonusIndication();
    }
}
