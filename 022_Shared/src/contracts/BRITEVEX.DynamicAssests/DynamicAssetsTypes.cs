/*
 * Classifies dynamic assets by content kind; Unknown is 0 and so the default value.
 */
namespace BRITEVEX.DynamicAssets
{
    public enum DynamicAssetsType
    {
        Unknown,
        Text,
        Image,
        Video,
        Audio,
        Object
    }
}
