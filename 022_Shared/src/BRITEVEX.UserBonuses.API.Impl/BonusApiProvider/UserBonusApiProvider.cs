/*
 * Fetches and collects user bonuses from two backends, a newer bonus API and a legacy RPC API, and
 * turns their replies into UserBonus and CollectUserBonusResponse models. Each public fetch or
 * collect call runs its work inside Exec.AsyncBlock, wrapped with execution strategies. The
 * fallback values given to those strategies (null, an empty array or an empty list) stand in for
 * the result when a strategy handles an exception. Listing queries both backends in parallel and
 * merges the results, with newer entries winning. Newer entries are first filtered by allowed SKU
 * ids and then get gift text fields from dynamic assets before being built. Collect results take
 * the current balance from the balance provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Core;
using Core.Utils;
using Evtero.Ext;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.DynamicTextInGifts;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Rewards;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.UserBonuses.API.Frontend;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Legacy;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.UserBonuses.API
{
	public class UserBonusApiProvider : IUserBonusApiProvider
	{
		private const string RewardedStatus = "REWARDED";

		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UserBonusApiProvider));

		private readonly ILegacyUserBonusApi _legacyUserBonusApi;

		private readonly IUserBonusApi _userBonusApi;
		private readonly IBalanceProvider _balanceProvider;
		private readonly IExecutionStrategies _executionStrategies;
		private readonly Lazy<IRewardFiltersExecutor> _rewardFiltersProvider;
		private readonly IDynamicAssetsService _assetsService;
		private readonly RenvatraAnalytics _renvatraAnalytics;
		private readonly ILegacyBonusModelBuilder _legacyBonusModelBuilder;
		private readonly IUserBonusBuilder _userBonusBuilder;

		public UserBonusApiProvider(ILegacyUserBonusApi legacyUserBonusApi, IUserBonusApi userBonusApi,
			IBalanceProvider balanceProvider, IExecutionStrategies executionStrategies,
			Lazy<IRewardFiltersExecutor> rewardFiltersProvider, IDynamicAssetsService assetsService,
			RenvatraAnalytics renvatraAnalytics,
			ILegacyBonusModelBuilder legacyBonusModelBuilder, IUserBonusBuilder userBonusBuilder)
		{
			_legacyUserBonusApi = legacyUserBonusApi;
			_userBonusApi = userBonusApi;
			_balanceProvider = balanceProvider;
			_executionStrategies = executionStrategies;
			_rewardFiltersProvider = rewardFiltersProvider;
			_assetsService = assetsService;
			_renvatraAnalytics = renvatraAnalytics;
			_legacyBonusModelBuilder = legacyBonusModelBuilder;
			_userBonusBuilder = userBonusBuilder;
		}

		/// <summary>
		/// The strategies get null as their fallback for ApiResponseException and recoverable
		/// exceptions. bonusNewFrontend selects which backend collects, and bonusType is only sent
		/// on the legacy path.
		/// </summary>
		public Task<CollectUserBonusResponse> CollectBonus(string bonusId,
			BonusTypeId bonusType = BonusTypeId.Unknown, bool bonusNewFrontend = false)
		{
			return Exec.AsyncBlock(() => CollectUserBonusInternal(bonusId, bonusType, bonusNewFrontend))
				.With(func =>
					_executionStrategies.ReturnOnException<ApiResponseException, CollectUserBonusResponse>(func, null))
				.With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
				.Build();
		}

		private async Task<CollectUserBonusResponse> CollectUserBonusInternal(string bonusId,
			BonusTypeId bonusType, bool bonusNewFrontend)
		{
			if (bonusNewFrontend)
			{
				var newFrontendBonusResponse = await _userBonusApi.CollectBonus(bonusId);
				// A reply with no skuUnitResults counts as no reply. Throwing here leaves the
				// outcome to the strategies set up in CollectBonus.
				if (newFrontendBonusResponse == null ||
				    newFrontendBonusResponse.skuUnitResults.IsNullOrEmpty())
				{
					throw new NoResponseException("Response Data from bonus service is null");
				}

				return CollectUserBonusResponseBuilder.Build(newFrontendBonusResponse, _balanceProvider.Balance);
			}

			// The legacy service takes the bonus type as a string, converted from the enum.
			var legacyResponse =
				await _legacyUserBonusApi.CollectBonus(bonusId, BonusTypeIdConverter.ToString(bonusType));
			return _legacyBonusModelBuilder.BuildCollectUserBonusResponseModel(legacyResponse);
		}

		/// <summary>
		/// Only the newer API takes a batch. Here the strategy fallback is an empty array rather
		/// than null.
		/// </summary>
		public Task<CollectUserBonusResponse[]> BatchCollect(string[] bonusIds)
		{
			return Exec.AsyncBlock(() => BatchCollectInternal(bonusIds))
				.With(func =>
					_executionStrategies.ReturnOnException<ApiResponseException, CollectUserBonusResponse[]>(func,
						Array.Empty<CollectUserBonusResponse>()))
				.With(func => _executionStrategies.ReturnOnRecoverableException(func,
					Array.Empty<CollectUserBonusResponse>()))
				.Build();
		}

		private async Task<CollectUserBonusResponse[]> BatchCollectInternal(string[] bonusIds)
		{
			var batchResponse = await _userBonusApi.BatchCollect(bonusIds);
			// A missing reply or an empty result list is logged and gives an empty array instead
			// of throwing.
			if (batchResponse == null || batchResponse.collectResults.IsNullOrEmpty())
			{
				Log.Error(
					$"batch-collect response while collecting bonusIds: {(bonusIds == null ? null : string.Join(", ", bonusIds))} is null or collectResults is empty!");
				return Array.Empty<CollectUserBonusResponse>();
			}

			// Results whose status is not REWARDED are dropped, so the output can be shorter than
			// bonusIds; for example, three ids with one non-rewarded status give two responses.
			return batchResponse.collectResults.Where(c => c.status == RewardedStatus).Select(collectResult =>
				{
					// The outer result's id is copied into the details before building so the
					// built response carries it; this mutates the reply DTO.
					collectResult.collectDetails.id = collectResult.id;
					return CollectUserBonusResponseBuilder.Build(collectResult.collectDetails,
						_balanceProvider.Balance);
				})
				.ToArray();
		}

		public async Task<UserBonus[]> GetUserBonuses()
		{
			// Both fetches start before either is awaited, so they run concurrently. Each has an
			// empty-list fallback, so a handled failure in one backend still leaves the other's
			// bonuses.
			var frontendBonusesTask = ExecuteGetUserBonusWithStrategy(GetFrontendBonuses, nameof(GetFrontendBonuses));
			var legacyBonusesTask = ExecuteGetUserBonusWithStrategy(GetLegacyBonuses, nameof(GetLegacyBonuses));
			await Task.WhenAll(frontendBonusesTask, legacyBonusesTask);
			var frontendBonuses = frontendBonusesTask.Result;

			// Legacy bonuses whose id also appears among newer ones are dropped, and the newer
			// ones are appended. For example, legacy {A, B} and newer {B, C} give A, then B and C
			// from the newer source. Each legacy bonus is checked with a linear scan of the newer
			// list.
			return legacyBonusesTask.Result.Where(old =>
				frontendBonuses.All(newBonus => newBonus.BonusId != old.BonusId)).Concat(frontendBonuses).ToArray();
		}

		/// <summary>
		/// Injected DTOs go through the same parse, filter and asset steps as fetched ones, but
		/// without the retry and fallback strategies.
		/// </summary>
		public async Task<UserBonus[]> ParseInjectedBonuses(UserBonusDto[] dtos)
		{
			return (await ParseFrontendBonuses(dtos)).ToArray();
		}

		/// <summary>
		/// Sets up a retry on AppException that reports through SendLogs, plus a catch-all for
		/// Exception. Both strategies use a fresh empty list as the fallback value.
		/// </summary>
		private Task<List<UserBonus>> ExecuteGetUserBonusWithStrategy(Func<Task<List<UserBonus>>> taskFunc,
			string actionName)
		{
			return Exec.AsyncBlock(taskFunc)
				.With(func =>
					_executionStrategies.RetryOnException<List<UserBonus>, AppException>(func,
						ex => { SendLogs(actionName, ex); }, new List<UserBonus>()))
				.With(func => _executionStrategies.ReturnOnException<Exception, List<UserBonus>>(func, new List<UserBonus>()))
				.Build();
		}

		private async Task<List<UserBonus>> GetFrontendBonuses()
		{
			var newBonuses = await _userBonusApi.GetUserBonuses();
			return await ParseFrontendBonuses(newBonuses);
		}

		private async Task<List<UserBonus>> ParseFrontendBonuses(UserBonusDto[] newBonuses)
		{
			// Filtering runs first and trims SKU units, so asset lookups only run for bonuses that
			// survive it.
			var bonusDtos = UserBonusDtoParser.Parse(newBonuses);
			var filteredBonuses = await FilterRewards(bonusDtos);
			await UpdateAdditionalInfoFromAssetService(filteredBonuses);

			return _userBonusBuilder.ToUserBonuses(filteredBonuses);
		}

		private async Task UpdateAdditionalInfoFromAssetService(List<UserBonusDto> bonusDtos)
		{
			// Only gift bonuses that have an asset id take text from assets; all other DTOs are
			// left untouched.
			var bonuses = bonusDtos.Where(dto =>
					!string.IsNullOrEmpty(dto.assetId) && dto.additionalData is DynamicTextInGiftsInfo).ToArray();
			var assetIds = bonuses.Select(dto => dto.assetId).Distinct().ToArray();

			// The cache is refreshed once for the distinct ids before the per-bonus lookups below
			// read from it.
			await _assetsService.UpdateAssetsCacheIfNeeded(assetIds);
			foreach (var dto in bonuses)
			{
				var additionalData = (DynamicTextInGiftsInfo) dto.additionalData;
				var senderName =
					await _assetsService.GetTextAssetWithCache(dto.assetId,
						"senderName");
				// A null asset text keeps the value already in the DTO instead of clearing it;
				// messageTemplate and imageUrl follow the same rule.
				additionalData.senderName = senderName ?? additionalData.senderName;

				var messageTemplate = await _assetsService.GetTextAssetWithCache(dto.assetId,
					"messageTemplate");
				additionalData.messageTemplate = messageTemplate ?? additionalData.messageTemplate;

				var imageUrl = await _assetsService.GetTextAssetWithCache(dto.assetId,
					"imageUrl");
				additionalData.imageUrl = imageUrl ?? additionalData.imageUrl;
			}
		}

		private async Task<List<UserBonus>> GetLegacyBonuses()
		{
			var bonuses = await _legacyUserBonusApi.GetUserBonuses();
			return _legacyBonusModelBuilder.BuildUserBonusModel(bonuses);
		}

		/// <summary>
		/// SKU ids from all bonuses are gathered so the filter executor is called once. The Lazy
		/// executor is created on first use here.
		/// </summary>
		private async Task<List<UserBonusDto>> FilterRewards(List<UserBonusDto> bonusList)
		{
			var result = new List<UserBonusDto>();

			var skuIdsFromAllBonuses = bonusList.SelectMany(bonus => bonus.skuUnits.Select(unit => unit.skuId.ToStringSku()));

			var allowedSkuIds = await _rewardFiltersProvider.Value.GetAllowedSkuIds(skuIdsFromAllBonuses);

			foreach (var bonus in bonusList)
			{
				// Only allowed units are kept: units [Coins, X] with allowed {Coins} keep just
				// Coins. A bonus left with no units is dropped, and kept bonuses are changed in
				// place.
				var skuUnits = bonus.skuUnits.Where(
						unit => allowedSkuIds.Contains(unit.skuId.ToStringSku()))
					.ToArray();

				if (skuUnits.Length == 0) continue;

				bonus.skuUnits = skuUnits;
				result.Add(bonus);
			}

			return result;
		}

		/// <summary>
		/// The same message goes to the error log and to an analytics event.
		/// </summary>
		private void SendLogs(string actionName, AppException exception)
		{
			var message = $"Error checking user bonuses. {actionName} failed with exception: {exception.Message}";
			Log.Error(LogCategory.Feature | LogCategory.Api, message);
			_renvatraAnalytics.LogEvent(ES.BonusServiceRequestErrorEvent(message));
		}
	}
}
