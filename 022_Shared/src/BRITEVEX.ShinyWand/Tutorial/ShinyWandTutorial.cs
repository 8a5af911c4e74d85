namespace BRITEVEX.ShinyWand.Tutorial
{
    // The Shiny Wand's tutorials as the tutorial handler sets them up: one flow, the receive flow, whose steps are
    // 1 the wand received (ShinyWandReceivedTutorial), 2 hold a card to apply (ShinyWandHoldToApplyTutorial),
    // 3 the wand just applied (ShinyWandJustAppliedTutorial).
    public static class ShinyWandTutorial
    {
        public const string ReceiveFlow = "shiny_wand.receive_flow";

        public static readonly string[] Types = { ReceiveFlow };
    }
}
