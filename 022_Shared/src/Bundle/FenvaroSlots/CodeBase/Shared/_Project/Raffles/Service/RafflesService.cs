/*
 * Keeps one RafflesModel up to date from the raffles API and from user bonuses, and raises
 * OnRafflesModelChanged after each update. Each API call goes through the same Exec.AsyncBlock
 * pipeline: an API error with code -105 runs OnFeatureDisabledResponse, which turns the Raffles
 * feature off, and recoverable exceptions make the call yield null. Refreshing raffles or short
 * info can reschedule a GameTimer for the nearest draw, whose handler refreshes wins and raffles
 * again. Draw results also arrive as "RAFFLES" user bonuses, which CollectRewards collects and
 * applies to the balance.
 */
namespace BRITEVEX.Shared.Raffles.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using global::ApiCommunication.Exceptions;
    using API;
    using Bonuses.API.Models.Raffles;
    using Common;
    using Common.Model;
    using BRITEVEX.Contracts.Balance;
    using BRITEVEX.Contracts.Segments;
    using Core.Utils;
    using Model;
    using Model.Dto;
    using Evtero;
    using BRITEVEX.UserBonuses.API;
    using BRITEVEX.UserBonuses.API.Model.UserBonuses;
    using PurchaseRewardDto = Shared.Raffles.Model.Dto.PurchaseRewardDto;
    using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;

    public class RafflesService : IRafflesService
    {
        /// <summary>
        /// User bonuses of this type carry DrawResultDto payloads and are the only ones read by
        /// UpdateResults and CollectRewards.
        /// </summary>
        public const string BonusType = "RAFFLES";

        /// <summary>
        /// Starts as a no-op lambda, so the event can be invoked directly without a null check when
        /// nobody has subscribed.
        /// </summary>
        public event Action<RafflesModel> OnRafflesModelChanged = _ => { };

        public bool IsFeatureOn => _gameSession.IsFeatureEnabled(GameFeature.Raffles);
        public IRafflesModel        RafflesModel => _rafflesModel;

        private readonly RafflesModel _rafflesModel = new RafflesModel();
        /// <summary>
        /// Created with float.MaxValue so a handler is attached before any draw time is known; the
        /// refresh methods swap in a timer for the real draw.
        /// </summary>
        private          GameTimer    _nearestDrawTimer = new GameTimer(float.MaxValue);
        
        private readonly IRafflesApi        _rafflesApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly GameSession        _gameSession;
        private readonly IUserBonusService  _userBonusService;
        private readonly IBalance           _balance;

        
        public RafflesService(
            IRafflesApi rafflesApi,
            ExecutionStrategies executionStrategies,
            GameSession         gameSession,
            IUserBonusService   userBonusService,
            IBalance            balance)
        {
            _rafflesApi = rafflesApi;
            _executionStrategies = executionStrategies;
            _gameSession = gameSession;
            _userBonusService = userBonusService;
            _balance = balance;
            
            // Bonus changes feed draw results into the model; OnFeatureDisabledResponse removes
            // this subscription.
            _userBonusService.OnBonusesChanged += UpdateResults;
            _nearestDrawTimer.Elapsed += NearestDrawTimerOnElapsed;
        }

        public async Task RefreshRafflesShortInfo()
        {
            // The first strategy runs OnFeatureDisabledResponse on error code -105, with the same
            // test as FeatureHasBeenDisabled. The second makes recoverable failures return null,
            // which leaves the model untouched.
            var shortInfo = await Exec.AsyncBlock<RaffleShortInfoDto>(() => _rafflesApi.GetRafflesShortInfo())
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, e => e.ErrorCode == -105, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);

            

            // Captured before the update so a shift in the nearest draw can be detected
            // afterwards.
            var prevDrawTime = _rafflesModel.NearestDrawTime;

            if (shortInfo != null)
            {
                _rafflesModel.UpdateFromShortRaffleInfoDto(shortInfo);
                
                OnRafflesModelChanged(_rafflesModel);
            }

            // Reschedules only when the draw moved by more than 3 seconds and a valid raffle
            // exists: a 2 s shift keeps the current timer, a 5 s shift replaces it. When shortInfo
            // is null the model is unchanged, the difference is 0 and nothing happens.
            if (Math.Abs((prevDrawTime - _rafflesModel.NearestDrawTime).TotalSeconds) > 3 && 
                _rafflesModel.NearestRaffleType != RaffleType.Invalid)
            {
                _nearestDrawTimer.Stop();
                // Detaching first means the stopped timer no longer calls
                // NearestDrawTimerOnElapsed.
                _nearestDrawTimer.Elapsed -= NearestDrawTimerOnElapsed;
                // The interval is the milliseconds from now (UTC) to the draw; a draw 90 s away
                // gives 90000.
                _nearestDrawTimer = new GameTimer((float)(_rafflesModel.NearestDrawTime - DateTime.UtcNow).TotalMilliseconds);
                _nearestDrawTimer.Elapsed += NearestDrawTimerOnElapsed;
                _nearestDrawTimer.Start();
            }
        }

        /// <summary>
        /// Same flow as RefreshRafflesShortInfo, but loads the full raffle list and uses
        /// FeatureHasBeenDisabled for the -105 check.
        /// </summary>
        public async Task RefreshRaffles()
        {
            var rafflesInfo = await Exec.AsyncBlock<List<RaffleInfoDto>>(() => _rafflesApi.GetRaffles())
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, FeatureHasBeenDisabled, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);

            

            var prevDrawTime = _rafflesModel.NearestDrawTime;

            if (rafflesInfo != null)
            {
                _rafflesModel.UpdateFromRafflesInfoDto(rafflesInfo);
                
                OnRafflesModelChanged(_rafflesModel);
            }

            if (Math.Abs((prevDrawTime - _rafflesModel.NearestDrawTime).TotalSeconds) > 3 && 
                _rafflesModel.NearestRaffleType != RaffleType.Invalid)
            {
                _nearestDrawTimer.Stop();
                _nearestDrawTimer.Elapsed -= NearestDrawTimerOnElapsed;
                _nearestDrawTimer = new GameTimer((float)(_rafflesModel.NearestDrawTime - DateTime.UtcNow).TotalMilliseconds);
                _nearestDrawTimer.Elapsed += NearestDrawTimerOnElapsed;
                _nearestDrawTimer.Start();
            }
        }

        /// <summary>
        /// Only updates the model; draw results never reschedule the draw timer.
        /// </summary>
        public async Task RefreshDrawResults()
        {
            var drawResults = await Exec.AsyncBlock<List<DrawResultDto>>(() => _rafflesApi.GetDrawResults())
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, FeatureHasBeenDisabled, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);

            if (drawResults != null)
            {
                _rafflesModel.UpdateFromDrawResultDto(drawResults);
                OnRafflesModelChanged(_rafflesModel);
            }
        }

        /// <summary>
        /// The dto goes to RafflesResults even when the pipeline returned null.
        /// </summary>
        public async Task<RafflesResults> GetRafflesResults()
        {
            var dto = await Exec.AsyncBlock<RaffleResultsDto>(() => _rafflesApi.GetRafflesResult())
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, FeatureHasBeenDisabled, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);


            return new RafflesResults(dto);
        }

        public async Task<RafflesWinHistoryModel> GetWinHistory()
        {
            var dto = await Exec.AsyncBlock<WinHistoryDto>(() => _rafflesApi.GetWinHistory())
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, FeatureHasBeenDisabled, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);

            return new RafflesWinHistoryModel(dto);
        }

        /// <summary>
        /// Wins arrive as user bonuses; UpdateResults turns them into draw results whenever
        /// OnBonusesChanged is raised.
        /// </summary>
        public async Task RefreshWins()
        {
            await _userBonusService.Refresh();
        }

        /// <summary>
        /// Maps each RAFFLES bonus to an uncollected DrawResult and drops those with an invalid
        /// raffle type or RaffleId -1. It then writes each one into the model. The change event is
        /// raised once, even when no result survives.
        /// </summary>
        private void UpdateResults()
        {
            var collectResults = _userBonusService.GetBonusesInfo<DrawResultDto>(BonusType)
                .Select(b =>
                {
                    var result = new DrawResult();
                    result.DrawResultFromDto(b.bonusInfo);
                    result.Collected = false;
                    return result;
                })
                .Where(b => b.RaffleType != RaffleType.Invalid && b.RaffleId != -1)
                .ToList();

            foreach (var res in collectResults)
            {
                _rafflesModel.SetDrawResult(res);
            }
            
            OnRafflesModelChanged(_rafflesModel);
        }

        /// <summary>
        /// Collects every bonus whose last draw result belongs to the same raffle and shares at
        /// least one ticket with drawResult.Wins. Afterwards it marks the result collected and
        /// reloads wins.
        /// </summary>
        public async Task CollectRewards(DrawResult drawResult)
        {
            var bonuses = _userBonusService.GetBonusesInfo<DrawResultDto>(BonusType).
                Where(b => b.bonusInfo.userLastDrawResult?.raffleId == drawResult.RaffleId).
                Where(dto => dto.bonusInfo.userLastDrawResult.wins.Any(r => drawResult.Wins.Any(w => w.Ticket == r.ticket))).
                ToList();

            foreach (var userBonus in bonuses)
            {
                // Collects are awaited one by one, so each balance update follows its own
                // response; a null response leaves the balance alone.
                var collectResponse = await _userBonusService.Collect<object>(userBonus.bonusId, userBonus.bonusType, true);
                if (collectResponse != null)
                {
                    _balance.SetRealBalanceSilent(collectResponse.balance);
                    _balance.UpdateBalance();
                }
            }

            // Set even when no bonus matched or every collect returned null.
            drawResult.Collected = true;
            await RefreshWins();
        }

        /// <summary>
        /// The prices array is passed straight to the API; the model is built even from a null dto.
        /// </summary>
        public async Task<RafflesPaymentRewardsModel> GetPaymentRewards(double[] prices)
        {
            var dto = await Exec.AsyncBlock<List<PurchaseRewardDto>>(() => _rafflesApi.GetPurchaseRewards(prices))
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, FeatureHasBeenDisabled, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);

            return new RafflesPaymentRewardsModel(dto);
        }

        public async Task<RafflesOffersModel> GetOffers()
        {
            var dto = await Exec.AsyncBlock<List<OfferInfoDto>>(() => _rafflesApi.GetOffers())
                .With(func => _executionStrategies.ExecuteOnException(func, OnFeatureDisabledResponse, FeatureHasBeenDisabled, null))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, null))
                .Build()
                .ConfigureAwait(false);

            return new RafflesOffersModel(dto);
        }

        private void NearestDrawTimerOnElapsed()
        {
            // Both refreshes start without being awaited, so they run concurrently and the handler
            // returns at once.
            RefreshWins();
            RefreshRaffles();
        }

        /// <summary>
        /// Removing the bonus subscription stops UpdateResults from writing more results once the
        /// feature is off. The method returns an already completed task.
        /// </summary>
        private Task OnFeatureDisabledResponse()
        {
            _userBonusService.OnBonusesChanged -= UpdateResults;
            _gameSession.DisableFeature(GameFeature.Raffles);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Error code -105 is the only response treated as the feature having been disabled.
        /// </summary>
        private static bool FeatureHasBeenDisabled(ApiResponseException response)
        {
            return response.ErrorCode == -105;
        }
    }
}
