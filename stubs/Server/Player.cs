// Stand-in for the game's servers: one player's state as the server keeps it (guest account, session, coins,
// experience, the hourly bonus' clock).
using System;
using System.Collections.Generic;

namespace Renvatra.Stubs.Server
{
    public class Player
    {
        public const double StartBalance = 100000;
        public const double HourlyBonus = 2500;
        public static readonly TimeSpan HourlyBonusPeriod = TimeSpan.FromHours(1);

        public string UserId;
        public string DeviceKey;
        // The Facebook access token a guest's account was joined to (registration/mobile/merge).
        public string SocialKey;
        public string LoginToken;
        public string SessionToken;
        public string RefreshToken;
        public double Balance = StartBalance;
        public double Experience;
        public int Level = 1;
        public int Spins;
        public DateTime NextBonusAt;

        // The lobby's state: the piggy bank (a share of every bet), the inbox and the gifts waiting to be collected.
        public const double PiggyBankShare = 0.1;
        public double PiggyBank;
        public readonly List<Message> Messages = new List<Message>();
        public long LastSeenMessageId;
        public readonly List<Gift> Gifts = new List<Gift>();
        // when each gift was collected and sent (the coupon service's counts of the day)
        public readonly List<DateTime> GiftsCollectedAt = new List<DateTime>();
        public readonly List<DateTime> GiftsSentAt = new List<DateTime>();

        // A new player's coins are its welcome bonus (the first login names them); the social id its Facebook
        // registration or merge names (what friends send gifts to), and the names its profile gives; the store's, the
        // reminders' and the offers' state.
        public const double WelcomeCoins = StartBalance;
        public double WelcomeBonus;
        public string SocialId;
        public string FirstName;
        public string LastName;
        public bool IsPayer;
        public long? LastReminderTs;
        public string PiggyBankToken;
        public bool PiggyBankPopupShown;
        public bool OfferShown;

        // When it registered (the classic room's machines come by days), whether the classic room's intro was shown, the
        // loyalty (TRS) points its purchases earned, and the machines it paid to unlock.
        public DateTime RegisteredAt;
        public bool ClassicRoomIntroShown;
        public double LoyaltyPoints;
        public readonly HashSet<int> UnlockedMachines = new HashSet<int>();

        public class Message
        {
            public long Id;
            public int Action;
            public long CreatedTs;
        }

        public class Gift
        {
            public long Id;
            public string Token;
            public int Type;
            public string SenderId;
            public string SenderFirstName;
            public string SenderLastName;
            public long CreatedTs;
        }

        public void AddMessage(long id, int action, DateTime now)
        {
            Messages.Add(new Message { Id = id, Action = action, CreatedTs = new DateTimeOffset(now).ToUnixTimeSeconds() });
        }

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
