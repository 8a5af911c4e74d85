/*
 * Describes the game state that ISoundPresenter uses to choose a background track: spin type,
 * autospin, respin, and a model id filled from the response's FreeSpinModeId.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public class Identifier
    {
        public readonly SpinType SpinType;
        public readonly bool IsRespin;
        public readonly bool IsAutoSpin;
        public readonly int ModelId;

        public Identifier(SpinType spinType, bool isAutoSpin, bool isRespin, int modelId)
        {
            SpinType = spinType;
            IsAutoSpin = isAutoSpin;
            IsRespin = isRespin;
            ModelId = modelId;
        }
    }
}
