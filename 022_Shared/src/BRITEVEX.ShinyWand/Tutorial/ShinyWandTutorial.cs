/*
 * Defines one tutorial identifier and an array that lists it as the only type.
 */
namespace BRITEVEX.ShinyWand.Tutorial
{
    public static class ShinyWandTutorial
    {
        public const string ReceiveFlow = "shiny_wand.receive_flow";

        public static readonly string[] Types = { ReceiveFlow };
    }
}
