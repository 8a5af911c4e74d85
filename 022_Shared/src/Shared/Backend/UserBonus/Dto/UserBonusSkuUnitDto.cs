/*
 * Sku unit as sent by the frontend: a SkuId plus one flat data bag. Its fields apply to different
 * sku kinds, as the inline notes mark.
 */
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models.MiniGame;

namespace BRITEVEX.UserBonuses.API.Model.Dto
{
    [System.Obsolete("Don't use this dto directly. Call IUserBonusService instead")]
    public class UserBonusSkuUnitDto
    {
        public UserBonusSkuDataDto skuData;
        public SkuId skuId;
    }

    /// <summary>
    /// Derives from BonusInfoBase so it can also serve as bonus info, as it does for contest
    /// prizes. The code here reads pickAmount for ExtraPicks, game for MiniGame, gameType for
    /// MfeBonusGame and amount otherwise.
    /// </summary>
    public class UserBonusSkuDataDto : Bonuses.API.Models.BonusInfoBase
    {
        public double amount;
        public double coinsAmount;
        public long duration;
        public long packageId;
        public string pollId; //poll
        public int machine; //mapMachineReplacer
        public int heroId;
        public string machineName;
        public long pickAmount; //wmPicks, xconomPicks 
        public string jackpotId; //xconomJackpot
        public string gameType; //mfeBonusGame
        public string gameUid; //mfeBonusGame
        public string boardId; //linkingLoveGame, adventureGame, momentsOfMemoriesGame
        public System.Collections.Generic.Dictionary<string, int> tickets;
        public MiniGameDataInfo game; //MiniGame
        public string machineId; //boostMachine
        public int traderLevel; //trader
        public int stars; //jackAndBeans
        public float coinsMultiplier; //CoinsMultiplier
        public int[] machines; //FriendsDiscountPerk
        public string subSkuId; //SkipLevel
    }
}
