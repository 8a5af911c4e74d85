/*
 * Indication contract that receives a dice reward count as an int.
 */
namespace BRITEVEX.Shared.Benefits
{
    public interface ISnakeAndLaddersDiceBenefitIndication
    {
        void SetDiceReward(int count);
    }
}
