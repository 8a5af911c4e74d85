/*
 * States whether duplicate conversion is available, along with its time value. NotAvailable is a
 * shared instance set to false and 0.
 */
namespace BRITEVEX.AlbumRecompletion.API.ConversionDuplicates
{
    public class ConversionAvailabilityInfo
    {
        public static ConversionAvailabilityInfo NotAvailable = new ConversionAvailabilityInfo(false, 0f);

        public bool ConversionAvailable { get; }
        public float ConversionTime { get; }

        public ConversionAvailabilityInfo(bool available, float conversionTime)
        {
            ConversionAvailable = available;
            ConversionTime = conversionTime;
        }
    }
}
