/*
 * Three immutable flags telling MedalsButtonEnableDisableLogic whether the medals button may be
 * enabled during autospins, free spins and regular spins.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    public class MedalsButtonRegistrarConfig {
        public readonly bool IsEnableOnAutospins;
        public readonly bool IsEnableOnFreeSpins;
        public readonly bool IsEnableOnRegularSpins;

        public MedalsButtonRegistrarConfig(bool isEnableOnAutospins, bool isEnableOnFreeSpins, bool isEnableOnRegularSpins) {
            IsEnableOnAutospins = isEnableOnAutospins;
            IsEnableOnFreeSpins = isEnableOnFreeSpins;
            IsEnableOnRegularSpins = isEnableOnRegularSpins;
        }
    }
}
