// Stand-in for the game's servers: one player's state as the server keeps it (guest account, session, coins,
// experience, the hourly bonus' clock).
using System;

namespace Renvatra.Stubs.Server
{
    public class Player
    {
        public const double StartBalance = 100000;
        public const double HourlyBonus = 2500;
        public static readonly TimeSpan HourlyBonusPeriod = TimeSpan.FromHours(1);

        public string UserId;
        public string DeviceKey;
        public string LoginToken;
        public string SessionToken;
        public string RefreshToken;
        public double Balance = StartBalance;
        public double Experience;
        public int Level = 1;
        public int Spins;
        public DateTime NextBonusAt;

        public long NextLevelExperience => Level * 1000L;

        public long PreviousLevelExperience => (Level - 1) * 1000L;

        public void AddExperience(double amount)
        {
            Experience += amount;
            while (Experience >= NextLevelExperience)
            {
                Level++;
            }
        }

        public int SecondsToBonus(DateTime now)
        {
            return Math.Max(0, (int)Math.Ceiling((NextBonusAt - now).TotalSeconds));
        }
    }
}
