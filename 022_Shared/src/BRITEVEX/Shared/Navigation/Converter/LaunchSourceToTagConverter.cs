/*
 * Maps a game launch source to the tag of the root controller that should host the launch, as
 * LaunchGameCommand looks it up.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Navigation.Converter
{
    public class LaunchSourceToTagConverter : ILaunchSourceToTagConverter
    {
        public string GetRootTag(GameLaunchSource launchSource)
        {
            // Slots and SlotsBrowser map to "SlotController"; every other source, including any
            // value added to the enum later, falls through to "ArenaController".
            switch (launchSource)
            {
                case GameLaunchSource.Slots:
                case GameLaunchSource.SlotsBrowser:
                    return "SlotController";

                default:
                    return "ArenaController";
            }
        }

    }

}
