/*
 * Immutable snapshot of a hero game: an id, an album id, a game type, availability, activation
 * time and two flags. The constructor stores all of them as given, with no checks.
 */
using System;

namespace SM.HeroGameCore.Api.Model
{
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
            // The constructor's isInCooldown argument is stored in the InCooldown property.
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
