/*
 * Event name strings for sharing. As const fields, their text is compiled into every caller.
 */
namespace BRITEVEX.Sharing.API.Event
{
    public static class SharingEventBusEvents
    {
        public const string Share = "Share";
        public const string ShareGiftCoupon = "ShareGiftCoupon";
    }
}
