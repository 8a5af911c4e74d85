/*
 * Empty data for rewards that have no registered type.
 */
#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class UnknownRewardDataDto
    {
    }
}

#pragma warning restore 1591
