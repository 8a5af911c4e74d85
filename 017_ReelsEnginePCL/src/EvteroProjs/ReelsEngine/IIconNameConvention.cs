/*
 * Builds a string name for an icon index, static or animated, and a sound name for it.
 */
namespace ReelsEngine
{
    public interface IIconNameConvention
    {
        string GetName(int iconIndex, bool isAnimated = false);
        string GetSoundName(int iconIndex);
    }
}
