/*
 * Mini game reward data that wraps one MiniGameDto.
 */
#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.Rewards
{
    public class MiniGameRewardDto
    {
        public MiniGameDto game;
    }
}

#pragma warning restore 1591
