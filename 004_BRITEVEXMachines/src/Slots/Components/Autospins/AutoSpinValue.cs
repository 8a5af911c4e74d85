/*
 * Represents one autospin menu choice: either a fixed number of spins or spinning until a bonus.
 */
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    /// <summary>
    /// The default struct value has _isValue false and so means "until bonus", with Value 0. Only
    /// the int constructor produces a fixed count, even when that count is 0.
    /// </summary>
    public struct AutoSpinValue
    {
        private readonly bool _isValue;

        public static readonly AutoSpinValue UntilBonus = new AutoSpinValue();

        public bool SpinUntilBonus { get { return !this._isValue; } }

        public readonly int Value;

        public AutoSpinValue(int value)
        {
            this.Value = value;
            this._isValue = true;
        }

        /// <summary>
        /// Until-bonus shows the localized menu label. A fixed count shows its number, for example
        /// "50".
        /// </summary>
        public override string ToString()
        {
            if (this.SpinUntilBonus)
            {
                return AppResources.Panels_BottomInSlotline_MenuItem_UntilBonus;
            }
            else
            {
                return this.Value.ToString();
            }
        }
    }
}
