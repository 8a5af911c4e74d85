/*
 * Defines the shared keys under which component values such as velocity, position, reel and line
 * indices, interpolations and flags are named. Each key is a static read-only FastString, built
 * once from a string literal through an explicit conversion. Code that stores or looks up a
 * component refers to these fields rather than repeating the text, so the literal in each field is
 * the key actually used.
 */
namespace ReelsEngine.Components
{
    using Evtero;

    public class ComponentNames
    {
        #region Fields

        public readonly static FastString Velocity = (FastString)"Velocity";
        public readonly static FastString Position = (FastString)"Position";
        public readonly static FastString ReelIndex = (FastString)"ReelIndex";
        public readonly static FastString LineIndex = (FastString)"LineIndex";
        public readonly static FastString DrawableIndex = (FastString)"DrawableIndex";
        public readonly static FastString FinalPosition = (FastString)"FinalPosition";
        public readonly static FastString PositionInReel = (FastString)"PositionInReel";
        public readonly static FastString RelocatedFlag = (FastString)"RelocatedFlag";
        public readonly static FastString AccelerationInterpolate = (FastString)"AccelerationInterpolate";
        public readonly static FastString BrakingInterpolate = (FastString)"BrakingInterpolate";
        public readonly static FastString BrakingCalculationInfo = (FastString)"BrakingCalculationInfo";
        public readonly static FastString BeforeStarting = (FastString)"BeforeStarting";
        public readonly static FastString AfterBraking = (FastString)"AfterBraking";
        public readonly static FastString ProcessAnimation = (FastString)"ProcessAnimation";
        public readonly static FastString DrawAnimation = (FastString)"DrawAnimation";
        public readonly static FastString EnumerationIndex = (FastString)"EnumerationIndex";
		/// <summary>
		/// The key text here is "CalculationReady", not the field name, so anything that matches
		/// keys by text must use that spelling.
		/// </summary>
		public readonly static FastString CalculationReadyFlag = (FastString)"CalculationReady";
        public readonly static FastString Visible = (FastString)"Visible";
        public readonly static FastString FinalEnumerationIndex = (FastString)"FinalEnumerationIndex";
        public readonly static FastString MaxVelocity = (FastString)"MaxVelocity";
        public readonly static FastString Cached = (FastString)"Cached";

        #endregion
    }
}
