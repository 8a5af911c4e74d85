namespace ReelsEngine
{
    public interface IIconNameConvention
    {
        string GetName(int iconIndex, bool isAnimated);
        string GetSoundName(int iconIndex);
    }
}
