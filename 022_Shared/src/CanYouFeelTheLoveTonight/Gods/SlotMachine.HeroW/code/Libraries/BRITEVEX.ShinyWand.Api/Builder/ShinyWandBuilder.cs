/*
 * Turns shiny wand DTOs into models, returning the matching Empty model whenever the validator
 * rejects the input. Relative ttl values in milliseconds become absolute UTC expirations through
 * the injected clock, except in the expired model, which keeps ttl as a duration. Reward entries
 * go through the SKU data builder. A user-state model can also be widened into an albums-info
 * model that has no albums or rewards.
 */
using System.Linq;
using SYDENOR.Common.Time;
using BRITEVEX.ShinyWand.Api.Model;
using BRITEVEX.ShinyWand.Api.Model.Dto;
using BRITEVEX.ShinyWand.Api.Validator;
using BRITEVEX.SkuHandler.API.Builder;
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.ShinyWand.Api.Builder
{
    public class ShinyWandBuilder
    {
        private readonly IShinyWandDataValidator _dataValidator;
        private readonly ISkuDataBuilder _skuDataBuilder;
        private readonly IDateTimeService _dateTimeService;

        public ShinyWandBuilder(IShinyWandDataValidator dataValidator, ISkuDataBuilder skuDataBuilder,
            IDateTimeService dateTimeService)
        {
            _dataValidator = dataValidator;
            _skuDataBuilder = skuDataBuilder;
            _dateTimeService = dateTimeService;
        }

        /// <summary>
        /// Validation runs before any field is read. Example: ttl 60000 with the clock at 12:00:00
        /// UTC gives an expiration of 12:01:00.
        /// </summary>
        public ShinyWandAlbumsInfoModel Build(ShinyWandAlbumsInfoDto dto)
        {
            if (!_dataValidator.Validate(dto))
            {
                return ShinyWandAlbumsInfoModel.Empty;
            }

            return new ShinyWandAlbumsInfoModel(
                dto.amount,
                _dateTimeService.UtcNow().AddMilliseconds(dto.ttl),
                Build(dto.albums),
                dto.status,
                Build(dto.rewards)
            );
        }

        /// <summary>
        /// Same validate-then-build flow, returning the shared Empty instance on rejection and
        /// keeping only amount and expiration.
        /// </summary>
        public ShinyWandUserStateModel Build(ShinyWandUserStateDto dto)
        {
            if (!_dataValidator.Validate(dto))
            {
                return ShinyWandAlbumsInfoModel.Empty;
            }

            return new ShinyWandUserStateModel(dto.amount, _dateTimeService.UtcNow().AddMilliseconds(dto.ttl));
        }

        private ShinyWandAlbumInfoModel[] Build(ShinyWandAlbumInfoDto[] dtos)
        {
            return dtos.Select(Build).ToArray();
        }

        private ShinyWandAlbumInfoModel Build(ShinyWandAlbumInfoDto dto)
        {
            return new ShinyWandAlbumInfoModel(dto.albumId, dto.cardIds, dto.setIds);
        }

        /// <summary>
        /// A null rewards array is treated as no rewards rather than failing.
        /// </summary>
        private SkuModel[] Build(ShinyWandRewardDto[] rewards)
        {
            if (rewards == null)
            {
                return new SkuModel[0];
            }
            
            return rewards.Select(Build).ToArray();
        }

        /// <summary>
        /// Each SKU's data is built from its id and raw data by the SKU data builder.
        /// </summary>
        private SkuModel Build(ShinyWandRewardDto reward)
        {
            return new SkuModel(reward.skuId, _skuDataBuilder.BuildSkuData(reward.skuId, reward.skuData));
        }

        /// <summary>
        /// A reference comparison with the shared Empty instance catches models returned from a
        /// rejected user-state build. Any other model gets no albums, no rewards and the
        /// NoAvailableCards status.
        /// </summary>
        public ShinyWandAlbumsInfoModel Build(ShinyWandUserStateModel userState)
        {
            if (userState == ShinyWandAlbumsInfoModel.Empty)
            {
                return ShinyWandAlbumsInfoModel.Empty;
            }
            
            return new ShinyWandAlbumsInfoModel(
                userState.Amount,
                userState.Expiration,
                new ShinyWandAlbumInfoModel[0],
                ShinyWandStatus.NoAvailableCards,
                new SkuModel[0]
            );
        }

        /// <summary>
        /// Unlike the other builds, ttl stays relative as a TimeSpan, and null albums give empty id
        /// arrays. Example: album 3 with cards [1,2] and album 4 with card [5] give album ids [3,4]
        /// and card ids [1,2,5].
        /// </summary>
        public ShinyWandExpiredModel Build(ShinyWandExpiredDto dto)
        {
            if (!_dataValidator.Validate(dto))
            {
                return ShinyWandExpiredModel.Empty;
            }

            return new ShinyWandExpiredModel(
                dto.amount,
                System.TimeSpan.FromMilliseconds(dto.ttl),
                dto.albums?.Select(a => a.albumId).ToArray() ?? new int[0],
                dto.albums?.SelectMany(a => a.cardIds).ToArray() ?? new int[0]
            );
        }
    }
}
