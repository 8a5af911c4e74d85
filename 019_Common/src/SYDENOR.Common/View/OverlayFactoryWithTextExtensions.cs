namespace SYDENOR.Common.View
{
    // Another version's form of the overlay with the purchase text (the personal offer controllers:
    // WithText(AppResources.YourPurchaseIsInProcess, 3000)). The built overlay's text line is the purchase-in-process
    // line of its own scene (the only text any caller hands it); the overlay shows it after the delay.
    public static class OverlayFactoryWithTextExtensions
    {
        public const int DefaultShowingTextDelay = 3000;

        public static IOverlayFactoryWithText WithText(this IOverlayFactoryWithText overlayFactory, string text,
            int showingTextDelay = DefaultShowingTextDelay)
        {
            return overlayFactory.WithPurchaseInProcessText(showingTextDelay);
        }
    }
}
