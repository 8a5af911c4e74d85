/*
 * Fluent helper that configures an overlay factory through WithPurchaseInProcessText, with 3000 as
 * the default showingTextDelay.
 */
namespace SYDENOR.Common.View
{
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
