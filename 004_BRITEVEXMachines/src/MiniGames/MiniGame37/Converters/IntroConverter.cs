/*
 * Intro-step converter whose Convert ignores the response and returns null, so callers receive no
 * round.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    public class IntroConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            return null;
        }
    }
}
