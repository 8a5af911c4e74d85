/*
 * Maps a server response to intro data: levelAmount, truncated by the int cast, becomes the pick
 * count, and icons pass through unchanged.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class IntroConverter : ServerConverter<IntroDto>
    {
        public override IntroDto Convert(CommonResponse response)
        {
            return new IntroDto
            {
                Picks = (int)response.levelAmount,
                Icons = response.icons
            };
        }
    }
}
