/*
 * Per-jackpot queries by id: type info, multiplier, the related progressive id, and won checks for
 * one id or several.
 */
namespace BRITEVEX.Machines.Networking.Model.Interface
{
    public interface IJackpotModel
    {
        JackpotTypeInfo GetJackpotType(int jackpotId);

        double GetJackpotMultiplier(int jackpotId);

        int GetProgressiveByJackpot(int jackpotId);

        bool IsAnyJackpotWon(int[] jackpotIds);

        bool IsJackpotWon(int jackpotId);
    }
}
