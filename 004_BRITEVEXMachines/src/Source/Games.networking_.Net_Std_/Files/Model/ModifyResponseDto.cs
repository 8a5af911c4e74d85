/*
 * Bundles optional changes for a spin response; ResponseModifier skips each null part and each
 * false flag.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public class ModifyResponseDto
    {
        public ModifyFreeSpin ModifyFreeSpinData;

        public ModifyFeature ModifyFeatureData;

        public ModifyWinAmount ModifyWinAmountData;     

        public bool ResetIsBonusOnExit;

        public bool ResetSticky;
    }
}
