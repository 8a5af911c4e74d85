/*
 * Immutable albums snapshot: it adds albums, status and rewards to the base amount and expiration.
 * Empty is a shared sentinel, and other code compares against it by reference.
 */
using System;
using System.Linq;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using BRITEVEX.SkuHandler.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace BRITEVEX.ShinyWand.Api.Model
{
    public class ShinyWandAlbumsInfoModel : ShinyWandUserStateModel
    {
        public static readonly ShinyWandAlbumsInfoModel Empty = new ShinyWandAlbumsInfoModel(0, DateTime.MinValue, 
            new ShinyWandAlbumInfoModel[0], ShinyWandStatus.Unknown, new SkuModel[0]);
        
        public readonly ShinyWandAlbumInfoModel[] Albums;
        public readonly ShinyWandStatus Status;
        public readonly SkuModel[] Rewards;

        public ShinyWandAlbumsInfoModel(int amount, DateTime expiration, ShinyWandAlbumInfoModel[] albums, 
            ShinyWandStatus status, SkuModel[] rewards) 
            : base(amount, expiration)
        {
            Albums = albums;
            Status = status;
            Rewards = rewards;
        }

        /// <summary>
        /// Coin rewards are those with SkuId "0"; for example, two such rewards worth 100 and 50
        /// give a CoinsRewardAmount of 150, which is summed and then cast to long.
        /// </summary>
        public bool HasCoinsReward => Rewards.Any(r => r.SkuId == "0");
        public long CoinsRewardAmount => 
            (long) Rewards
                .Where(r => r.SkuId == "0")
                .Sum(r => r.GetData<SkuDataAmountModel>().Amount);
    }
}
