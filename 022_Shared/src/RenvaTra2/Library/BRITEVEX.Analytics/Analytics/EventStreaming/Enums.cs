/*
 * Content compression modes; None is 0, so it is the default value.
 */
namespace BRITEVEX.Analytics.EventStreaming
{
    public enum ContentCompressionMode
    {
        None = 0,
        Gzip = 1,
        Deflate = 2
    }
}
