/*
 * Indication contract with paired argument-less show and hide calls.
 */
namespace BRITEVEX.Shared.Cashback
{
    public interface ICashbackIndication
    {
        void ShowCashBackIndication();
        void HideCashBackIndication();
    }
}
