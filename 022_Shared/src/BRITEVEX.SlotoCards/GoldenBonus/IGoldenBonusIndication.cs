namespace BRITEVEX.SlotoCards.GoldenBonus
{
    // A view that marks a waiting golden bonus (the gifts icon), beside ICashbackIndication.
    public interface IGoldenBonusIndication
    {
        void ShowGoldenBonusIndication();
        void HideGoldenBonusIndication();
    }
}
