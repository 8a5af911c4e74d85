/*
 * Collects the event name constants of the ExtraBenefitsBox topic.
 */
namespace BRITEVEX.ExtraBenefitsBox.Api.Events
{
    public static class ExtraBenefitsBoxEvents
    {
        public const string Initialized = "Initialized";

        public const string Topic = "ExtraBenefitsBox";

        /// <summary>
        /// Joined at compile time to ExtraBenefitsBox.SetExtraBenefitsOnView; Initialized above
        /// carries no topic prefix.
        /// </summary>
        public const string SetExtraBenefitsOnView = Topic + "." + "SetExtraBenefitsOnView";
    }
}
