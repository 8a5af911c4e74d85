/*
 * A concrete HeroGameInfo that adds no members. Its constructor passes every argument unchanged to
 * the base constructor.
 */
using System;
using SM.HeroGameCore.Api.Model;

namespace BRITEVEX.PuzzleCardGame.API.HeroGame.Model
{
    public class HeroGameInfoModel : HeroGameInfo
    {
        public HeroGameInfoModel(int id, int albumId, string gameType, HeroAvailability availability, DateTime activationTime, bool activatable, bool isInCooldown)
            : base (id, albumId, gameType, availability, activationTime, activatable, isInCooldown)
        {
        }

    }
}
