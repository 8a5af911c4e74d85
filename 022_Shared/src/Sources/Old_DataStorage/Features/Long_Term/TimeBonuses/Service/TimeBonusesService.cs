/*
 * Fetches time bonus info, settings and action results through the remote API and turns them into
 * models. Each public method wraps its remote call in an Exec.AsyncBlock with two strategies:
 * RetryOnException, which logs an AppException, and ReturnOnException, which yields null for any
 * Exception. Settings and actions first choose a DTO type and endpoint by a switch on BonusTypeId.
 * They then hand the possibly null object to the first injected builder whose CanBuild accepts
 * that type.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Info;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Info;

namespace BRITEVEX.TimeBonuses.Service
{
    public class TimeBonusesService : ITimeBonusesService
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("TimeBonusesService");

        private readonly ITimeBonusesRemoteApi _api;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly ITimeBonusesModelBuilder _modelBuilder;
        /// <summary>
        /// Builder arrays are searched in order with FirstOrDefault. If two builders accept the
        /// same bonus type, the earlier one wins and the later one is never used.
        /// </summary>
        private readonly IProcessActionModelBuilder[] _processActionModelBuilders;
        private readonly ISettingsModelBuilder[] _settingsModelBuilders;

        public TimeBonusesService(
            ITimeBonusesRemoteApi api,
            IExecutionStrategies executionStrategies,
            ITimeBonusesModelBuilder modelBuilder,
            IProcessActionModelBuilder[] processActionModelBuilders,
            ISettingsModelBuilder[] settingsModelBuilders)
        {
            _api = api;
            _executionStrategies = executionStrategies;
            _modelBuilder = modelBuilder;
            _processActionModelBuilders = processActionModelBuilders;
            _settingsModelBuilders = settingsModelBuilders;
        }

        public async Task<TimeBonusesInfoModel> GetInfo()
        {
            Log.Debug(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "TimeBonusesService: GetTimeBonusesInfo request");

            // When the strategies end with the fallback, result is null and is passed to
            // BuildInfoModel unchanged, so that builder has to cope with a null DTO.
            var result = await Exec.AsyncBlock(() => _api.GetInfo())
                              .With(func => _executionStrategies.RetryOnException(func, (AppException e) =>
                              {
                                  Log.Error("Failed to get time bonuses info", e);
                              }))
                              .With(func => _executionStrategies.ReturnOnException<Exception, TimeBonusesInfoResponseDto>(func, null))
                              .Build();

            return _modelBuilder.BuildInfoModel(result);
        }

        public async Task<StarDiceInfoModel> GetStarDiceInfo()
        {
            Log.Debug(LogCategory.Application | LogCategory.Feature | LogCategory.Api, "TimeBonusesService: GetDiceBonusInfo request");

            var result = await Exec.AsyncBlock(() => _api.GetDiceInfo())
                              .With(func => _executionStrategies.RetryOnException(func, (AppException e) =>
                              {
                                  Log.Error("Failed to get Dice bonus info", e);
                              }))
                              .With(func => _executionStrategies.ReturnOnException<Exception, StarDiceBonusInfoDto>(func, null))
                              .Build();

            // A null DTO from a failed call maps to the shared StarDiceInfoModel.Empty. Otherwise
            // only timeToExpirationInSec is carried into the model.
            return result == null ? StarDiceInfoModel.Empty : new StarDiceInfoModel(result.timeToExpirationInSec);
        }

        public async Task<TimeBonusSettingsModelBase> GetSettings(BonusTypeId bonusTypeId, int configurationId)
        {
            // The DTO is fetched before a builder is looked up. A type that has a DTO but no
            // builder still sends the request and then discards the result.
            var result = await Exec.AsyncBlock(() => GetSettingsDto(bonusTypeId, configurationId))
                              .With(func => _executionStrategies.RetryOnException(func, (AppException e) =>
                              {
                                  Log.Error("Failed to get time bonus settings of type " + bonusTypeId, e);
                              }))
                              .With(func => _executionStrategies.ReturnOnException<Exception, object>(func, null))
                              .Build();

            // For GoldenSpin, the DTO is a MegaBonusSettingsDto held as object. The matching
            // builder receives it untyped and may receive null.
            var builder = _settingsModelBuilders.FirstOrDefault(x => x.CanBuild(bonusTypeId));

            if (builder == null)
            {
                Log.Warn(LogCategory.Api, $"TimeBonusSettingsModelBuilder not found for bonusType {bonusTypeId}");
                // A missing builder gives a fresh TimeBonusSettingsModelBase on each call, whereas
                // ProcessBonus falls back to a shared Empty instance.
                return new TimeBonusSettingsModelBase();
            }

            return builder.Build(result);
        }

        private async Task<object> GetSettingsDto(BonusTypeId bonusTypeId, int configurationId)
        {
            object result = null;

            // MegaBonus and GoldenSpin share one settings DTO, as do LottoBonus and
            // LottoBonusPremium. Adding a bonus type means adding a case here and in
            // GetProcessActionDto, plus a matching builder.
            switch (bonusTypeId)
            {
                case BonusTypeId.SpecialBonus:
                    result = await _api.GetSettings<RemoteApi.Dto.SpecialBonus.Settings.SpecialBonusSettingsDto>(bonusTypeId, configurationId);
                    break;
                case BonusTypeId.MegaBonus:
                case BonusTypeId.GoldenSpin:
                    result = await _api.GetSettings<RemoteApi.Dto.MegaBonus.Settings.MegaBonusSettingsDto>(bonusTypeId, configurationId);
                    break;
                case BonusTypeId.LottoBonus:
                case BonusTypeId.LottoBonusPremium:
                    result = await _api.GetSettings<RemoteApi.Dto.LottoBonus.Settings.LottoBonusSettingsDto>(bonusTypeId, configurationId);
                    break;
                case BonusTypeId.StarDice:
                    result = await _api.GetSettings<RemoteApi.Dto.StarDice.Settings.StarDiceBonusSettingsDto>(bonusTypeId, configurationId);
                    break;
                // An unsupported type logs and returns null without calling the API or throwing.
                // The retry strategy is never triggered, and the builder still receives null.
                default:
                    Log.Error("GetTimeBonusSettings for type " + bonusTypeId + " is not supported by TimeBonusesService");
                    break;
            }

            return result;
        }

        public async Task<TimeBonusesProcessActionModelBase> ProcessBonus(BonusTypeId bonusTypeId)
        {
            // Actions are POSTs. If the retry strategy re-runs the block after an AppException,
            // the claim, spin, shuffle or roll request is sent again.
            var result = await Exec.AsyncBlock(() => GetProcessActionDto(bonusTypeId))
                              .With(func => _executionStrategies.RetryOnException(func, (AppException e) =>
                              {
                                  Log.Error("Failed to process time bonus of type " + bonusTypeId, e);
                              }))
                              .With(func => _executionStrategies.ReturnOnException<Exception, object>(func, null))
                              .Build();

            var builder = _processActionModelBuilders.FirstOrDefault(x => x.CanBuild(bonusTypeId));

            if (builder == null)
            {
                Log.Warn(LogCategory.Api, $"TimeBonusesProcessActionModelBuilder not found for bonusType {bonusTypeId}");
                // The same Empty instance is returned to every caller that reaches this path.
                return TimeBonusesProcessActionModelBase.Empty;
            }

            return builder.Build(result);
        }

        /// <summary>
        /// Mirrors the grouping in GetSettingsDto: both Mega types go to SpinMegaBonus and both
        /// Lotto types go to ShuffleLottoBonus. The original bonusTypeId is passed on, so the path
        /// comes from that exact type.
        /// </summary>
        private async Task<object> GetProcessActionDto(BonusTypeId bonusTypeId)
        {
            object result = null;

            switch (bonusTypeId)
            {
                case BonusTypeId.SpecialBonus:
                    result = await _api.ClaimSpecialBonus(bonusTypeId);
                    break;
                case BonusTypeId.MegaBonus:
                case BonusTypeId.GoldenSpin:
                    result = await _api.SpinMegaBonus(bonusTypeId);
                    break;
                case BonusTypeId.LottoBonus:
                case BonusTypeId.LottoBonusPremium:
                    result = await _api.ShuffleLottoBonus(bonusTypeId);
                    break;
                case BonusTypeId.StarDice:
                    result = await _api.RollStarDiceBonus(bonusTypeId);
                    break;
                default:
                    Log.Error("ProcessAction for type " + bonusTypeId + " is not supported by TimeBonusesService");
                    break;
            }

            return result;
        }
    }
}
