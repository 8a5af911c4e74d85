/*
 * Decides when the intensive respin sound applies: the condition holds once the response's
 * restored icon count reaches the threshold. With a threshold of 6, six restored icons give true
 * and five give false. SoundChangeCondition matches the function type the feature set takes.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinBackgroundSound
{
    internal class CashSlotSoundChangeConditionForStickyIcons
    {
        public uint _amountStickyIconForChangeSpinSound;

        public CashSlotSoundChangeConditionForStickyIcons(uint amountStickyIconForChangeSpinSound)
        {
            _amountStickyIconForChangeSpinSound = amountStickyIconForChangeSpinSound;
        }
        
        public bool SoundChangeCondition(SpinResponseEx response)
        {
            return response.RestoredIconsIndexes.Length >= _amountStickyIconForChangeSpinSound;
        }
    }
}
