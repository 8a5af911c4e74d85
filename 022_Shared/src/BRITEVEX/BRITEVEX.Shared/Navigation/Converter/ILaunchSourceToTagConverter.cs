/*
 * Maps a game launch source to its root tag string.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Navigation.Converter
{
    public interface ILaunchSourceToTagConverter
    {
        string GetRootTag(GameLaunchSource launchSource);
    }
}
