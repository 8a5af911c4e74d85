/*
 * Runs a spin and the state and balance work that follows it. Spin calls the machine service,
 * compares the returned reels and prizes with the dynamic asset storage, loads any icons not yet
 * present, and only then hands the result to the state manager. Counters and prize data are read
 * from the shared game state storage that the state manager fills. UpdateBalance is a separate
 * step that credits coin prizes locally and refreshes gems silently through the second currency
 * service.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Model;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.FeatureMachineCommon.Common.Interactor;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Service.Services;
using BRITEVEX.FeatureMachineCommon.Common.Storage;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;
using ISecondCurrencyBalanceService = BRITEVEX.SecondCurrency.API.ISecondCurrencyBalanceService;

namespace BRITEVEX.FeatureMachineCommon.Game.Interactor
{
    public class GameInteractor : IGameInteractor
    {
        private readonly IMachineService _machineService;
        private readonly IMachineDynamicAssetsLoader _dynamicAssetsLoader;
        private readonly IMachineStateManager _stateManager;
        private readonly IGameStateStorage _gameStateStorage;
        private readonly IDynamicAssetsStorage _assetsStorage;
        private readonly IBalance _balance;
        private readonly ISecondCurrencyBalanceService _gemsBalance;

        public GameInteractor(IMachineService machineService,
            IMachineDynamicAssetsLoader dynamicAssetsLoader,
            IMachineStateManager stateManager,
            IGameStateStorage gameStateStorage,
            IDynamicAssetsStorage assetsStorage,
            IBalance balance,
            ISecondCurrencyBalanceService gemsBalance)
        {
            _machineService = machineService;
            _dynamicAssetsLoader = dynamicAssetsLoader;
            _stateManager = stateManager;
            _gameStateStorage = gameStateStorage;
            _assetsStorage = assetsStorage;
            _balance = balance;
            _gemsBalance = gemsBalance;
        }

        public int SpinsLeft => _gameStateStorage.UserState.Spins;
        public int MultiplierCountValue => _gameStateStorage.UserState.MultiSpinCount;
        public int MultiplicationValue => GetMultiplier();
        public int MultiSpinLimit => _gameStateStorage.MachineState.MultiSpinLimit;

        /// <summary>
        /// Uses the first prize's multiplier only, e.g. prizes with multipliers 3 and 5 give 3; a
        /// null or empty prize list gives 1.
        /// </summary>
        private int GetMultiplier()
        {
            if (_gameStateStorage.Prizes != null && _gameStateStorage.Prizes.Any())
            {
                return _gameStateStorage.Prizes.First().Multiplier;
            }

            return 1;
        }

        public bool HasSpins()
        {
            return _gameStateStorage.UserState.Spins > 0;
        }

        /// <summary>
        /// The state update runs only after the service's spin task completes, and it receives the
        /// same stop token.
        /// </summary>
        public Task<Unit> Spin(CancellationToken stopToken)
        {
            return _machineService.Spin(stopToken)
                .Then(state => UpdateGamesState(state, stopToken), stopToken);
        }

        public Task UpdateBalance()
        {
            var prizes = _gameStateStorage.Prizes;
            if (prizes == null)
            {
                Log.Error("Missing prizes");
                return Task.CompletedTask;
            }
            
            // Only coin-SKU prizes add to the credit, e.g. coin prizes of 100 and 50 plus a gem
            // prize credit 150 coins, while gems are refreshed as a whole.
            double coinsReward = prizes
                .Where(x => x.SkuId == SkuId.Coins)
                .Sum(x => x.Amount);
            
            UpdateCoinsBalance(coinsReward);

            // The coin credit is applied synchronously before this point, so the returned task
            // tracks only the gem refresh.
            return UpdateGemsBalance();
        }

        public int GetPrizesCount()
        {
            return _gameStateStorage.Prizes != null ? _gameStateStorage.Prizes.Count() : 0;
        }

        public double GetCoinsBalance()
        {
            return _balance.RealBalance;
        }

        public double GetGemsBalance()
        {
            return _gemsBalance.GetCurrencyBalance(Payments.API.Model.CurrencyId.Gems);
        }
        
        private async Task<Unit> UpdateGamesState(SpinResultModel spinResultModel, CancellationToken stopToken)
        {
            if (spinResultModel == null)
            {
                throw new ArgumentNullException("SpinResultModel is null");
            }

            var missingReelIcons = GetRequiredReelIconNames(spinResultModel.Machine);
            var missingPrizeIcons = GetRequiredPrizeIconNames(spinResultModel.Prizes);

            // When every icon is already stored, the state is applied at once without loading
            // anything.
            if (!missingReelIcons.Any() && !missingPrizeIcons.Any())
            {
                _stateManager.UpdateState(spinResultModel);
                return Unit.Nothing;
            }

            // Reel and prize names can overlap, so duplicates are removed before loading, e.g.
            // missing reels {A,B} and prizes {B,C} load A, B, C once each.
            string[] missingReelsIconsAfterDistinct = missingReelIcons.Concat(missingPrizeIcons).Distinct().ToArray();

            Log.Info($"Loaded missing icons: {string.Join(", ", missingReelsIconsAfterDistinct)}");

            var assets = await _dynamicAssetsLoader.LoadDynamicAssets(missingReelsIconsAfterDistinct, stopToken)
                .ConfigureAwait(false);

            // If cancellation arrives during the load, the loaded assets are not applied and the
            // state manager is not updated.
            if (stopToken.IsCancellationRequested)
            {
                return Unit.Nothing;
            }

            // This overload also passes the loaded assets and the names that were requested.
            _stateManager.UpdateState(spinResultModel, assets, missingReelsIconsAfterDistinct);

            return Unit.Nothing;
        }

        /// <summary>
        /// Returns the distinct reel icon names that have no usable stored sheet.
        /// </summary>
        private string[] GetRequiredReelIconNames(MachineModel state)
        {
            var icons = GetExistingReelIconNames();
            return state.Reels
                .SelectMany(reel => reel.Icons)
                .Distinct()
                .ToArray()
                .Except(icons)
                .ToArray();
        }
        
        private string[] GetExistingReelIconNames()
        {
            if (_assetsStorage.ReelIcons == null || !_assetsStorage.ReelIcons.Any())
            {
                return new string[]{};
            }
            
            // An icon counts as present only if its sheet and texture are non-null, so entries
            // with a null value or null texture are requested again.
            var keys = _assetsStorage.ReelIcons
                .Where(x => x.Value?.Texture != null)
                .Select(x => x.Key)
                .ToArray();
            return keys;
        }

        private string[] GetRequiredPrizeIconNames(System.Collections.Generic.IReadOnlyList<PrizeModel> prizes)
        {
            var prizesList = new System.Collections.Generic.List<string>();
            foreach (var prize in prizes)
            {
                // Prize icons are checked through GetIcon, which also searches extra assets,
                // unlike the reel check above.
                bool exists = _assetsStorage.GetIcon(prize.ImageName) != null;
                if (!exists)
                {
                    prizesList.Add(prize.ImageName);
                }
            }

            return prizesList.ToArray();
        }
        
        private void UpdateCoinsBalance(double coinsReward)
        {
            // A zero reward leaves the balance untouched.
            if (coinsReward.Equals(0d))
            {
                return;
            }
                
            // Raises the real balance silently by the reward, then calls DecreaseDelta with the
            // same amount.
            _balance.SetRealBalanceSilent(_balance.RealBalance + coinsReward, coinsReward);
            _balance.DecreaseDelta(coinsReward);
        }

        private Task UpdateGemsBalance()
        {
            return _gemsBalance.RefreshBalance(BalanceUpdateType.Silent);
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("GameInteractor");
    }
}
