/*
 * Keeps a static snapshot of user details as parallel key and value arrays, one pair per value
 * type, for push notification code to read. Update copies current values from the session,
 * loyalty, profile, user info and balance sources into the slots. The index constants say which
 * slot of which array each value lives in. Until Update runs, the arrays hold the defaults set in
 * the static constructor and the properties hold their type defaults.
 */
using DynamicConfig;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Loyalty;

namespace BRITEVEX.Shared.Notifications
{
    public static class PushUserInfo
    {
        public static string Alias { get; private set; }
        public static bool SocialNetwork { get; private set; }
        public static LoyaltyStatus SocialStatus { get; private set; }

        public const int StatusPoints = 1;

        public const int SocialNetworkField = 0;

        /// <summary>
        /// Each constant indexes only its own array, so several share the value 0: UserName selects
        /// StringValues[0], Level selects IntegerValues[0], Balance selects DoubleValues[0] and
        /// SocialNetworkField selects BooleanValues[0].
        /// </summary>
        public const int UserName = 0, Tier = 1, XP = 2;
        public const int Level = 0;
        public const int Balance = 0;

        public static readonly string[] StringKeys = { "UserName", "Tier", "XP" };
        /// <summary>
        /// Each value array is sized from its key array, so keys and values line up by index; a new
        /// key needs a matching index constant.
        /// </summary>
        public static readonly string[] StringValues = new string[StringKeys.Length];
        public static readonly string[] IntegerKeys = { "Level" };
        public static readonly int[] IntegerValues = new int[IntegerKeys.Length];
        public static readonly string[] DoubleKeys = { "Balance", "StatusPoints" };
        public static readonly double[] DoubleValues = new double[DoubleKeys.Length];
        public static readonly string[] BooleanKeys = { "SocialNetwork" };

        public static readonly bool[] BooleanValues = new bool[BooleanKeys.Length];

        static PushUserInfo()
        {
            for (int i = 0; i < StringKeys.Length; i++)
            {
                // Strings start empty rather than null, so readers get "" before the first Update.
                StringValues[i] = string.Empty;
            }
            for (int i = 0; i < IntegerKeys.Length; i++)
            {
                IntegerValues[i] = 0;
            }
            for (int i = 0; i < DoubleKeys.Length; i++)
            {
                DoubleValues[i] = 0;
            }
            for (int i = 0; i < BooleanKeys.Length; i++)
            {
                BooleanValues[i] = false;
            }
        }

        /// <summary>
        /// Overwrites every slot and all three properties on each call, so the snapshot reflects
        /// the sources only as they were at the last call.
        /// </summary>
        public static void Update(IUserInfoProvider userInfoProvider, IBalance balance, IGameSession gameSession, ILoyaltyService loyaltyService, ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            Alias = gameSession.UserId;
            // The social-profile flag is stored twice: in this property and in
            // BooleanValues[SocialNetworkField].
            SocialNetwork = gameSession.LoginMode.HasSocialProfile;
            SocialStatus = loyaltyService.SocialStatus;
            StringValues[UserName] = socialNetworkProfileProvider.FirstName;
            StringValues[Tier] = loyaltyService.GetTierName(-1);
            StringValues[XP] = userInfoProvider.Experience;
            IntegerValues[Level] = userInfoProvider.UserLevel;
            DoubleValues[Balance] = balance.RealBalance;
            DoubleValues[StatusPoints] = loyaltyService.StatusPoints;
            BooleanValues[SocialNetworkField] = gameSession.LoginMode.HasSocialProfile;
        }
    }

}
