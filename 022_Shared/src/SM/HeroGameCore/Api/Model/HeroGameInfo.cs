using System;

namespace SM.HeroGameCore.Api.Model
{
    // A hero game's state as the hero game module reports it (event "HeroGamesStateUpdate" on topic "SM.HeroGameCore"):
    // whether it can be activated now, and, while it cools down, when it can be again.
    public class HeroGameInfo
    {
        public HeroGameInfo(int id, int albumId, string gameType, HeroAvailability availability, DateTime activationTime, bool activatable, bool isInCooldown)
        {
            Id = id;
            AlbumId = albumId;
            GameType = gameType;
            Availability = availability;
            ActivationTime = activationTime;
            Activatable = activatable;
            InCooldown = isInCooldown;
        }

        public int Id { get; }
        public int AlbumId { get; }
        public string GameType { get; }
        public HeroAvailability Availability { get; }
        public DateTime ActivationTime { get; }
        public bool Activatable { get; }
        public bool InCooldown { get; }
    }
}
