/*
 * Turns the prizes in the game state storage into display models for win lines and looks up their
 * icons in the dynamic asset storage. GetFirstPrizeModel folds all prizes into one model based on
 * the first prize, GetAllPrizeModels builds one model per win line in line order, and the
 * GetWinIcon overloads resolve an icon either from the first prize or from a given line. Each
 * model returned is a new PrizeModel built with 0 as its second constructor argument.
 */
using System.Linq;
using Evtero.Sprite;
using SYDENOR.Common;
using SYDENOR.Common.Model;
using SYDENOR.Common.Utils;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Storage;
using PrizeModel = BRITEVEX.FeatureMachineCommon.Common.Model.Models.PrizeModel;

namespace BRITEVEX.FeatureMachineCommon.Game.Interactor
{
    public class WinLineUpdateInteractor : IWinLineUpdateInteractor
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("WinLineUpdateInteractor");

        public int MultiSpinLimit => _storage.MachineState.MultiSpinLimit;
        
        private readonly IGameStateStorage _storage;
        private readonly IDynamicAssetsStorage _assetsStorage;

        public WinLineUpdateInteractor(IGameStateStorage storage, IDynamicAssetsStorage assetsStorage)
        {
            _storage = storage;
            _assetsStorage = assetsStorage;
        }

        public PrizeModel GetFirstPrizeModel()
        {
            if (_storage.Prizes == null ||
                !_storage.Prizes.Any())
            {
                // With no prizes, the shared empty model is returned instead of null.
                return PrizeModel.Empty;
            }

            PrizeModel prize = _storage.Prizes.First();
            string prizeName = prize.ImageName;
            SkuId prizeSkuId = prize.SkuId;
            string imageName = prizeName;
            double amount = prize.Amount;
            int winLineId = prize.WinLineId;
            int multiplier = prize.Multiplier;

            // Folding applies when there are several prizes or the single prize has zero amount;
            // all prizes must share the first prize's image name, otherwise InvalidDataException
            // is thrown.
            if (_storage.Prizes.Count > 1 || amount.Equals(0d))
            {
                if (_storage.Prizes.Any(model => model.ImageName != prizeName))
                {
                    throw new System.IO.InvalidDataException("Different type prizes in one win not supported");
                }
                
                // If every amount is zero the amount becomes the prize count, otherwise their sum,
                // e.g. three zero-amount prizes give 3, amounts 10 and 20 give 30, and a single
                // zero-amount prize gives 1.
                amount = _storage.Prizes.All(model => model.Amount.Equals(0d)) 
                    ? _storage.Prizes.Count 
                    : _storage.Prizes.Sum(model => model.Amount);
            }

            return new PrizeModel(
                imageName, 0, amount, prizeSkuId, winLineId, multiplier);
        }
        
        public System.Collections.Generic.IList<PrizeModel> GetAllPrizeModels()
        {
            var prizeModels = new System.Collections.Generic.List<PrizeModel>();

            if (_storage.Prizes == null ||
                !_storage.Prizes.Any())
            {
                return prizeModels;
            }
            
            foreach (PrizeModel prize in _storage.Prizes)
            {
                string prizeName = prize.ImageName;
                SkuId prizeSkuId = prize.SkuId;
                string imageName = prizeName;
                int winLineId = prize.WinLineId;
                int multiplier = prize.Multiplier;
                // An amount that IsInsignificant reports as negligible is replaced by the
                // multiplier, e.g. amount 0 with multiplier 2 shows 2.
                double amount = prize.Amount.IsInsignificant() ? multiplier : prize.Amount;

                prizeModels.Add(new PrizeModel(imageName, 0, amount, prizeSkuId ,winLineId, multiplier));
            }
            
            // Prizes whose win line id is 0 or less are dropped and the rest sorted by ascending
            // line id, so the result can be empty even when prizes exist.
            return prizeModels.Where(o => o.WinLineId > 0).OrderBy(o => o.WinLineId).ToList();
        }

        public SpriteFrameSheet GetWinIcon()
        {
            var assetKey = string.Empty;
            if (_storage.Prizes != null && _storage.Prizes.Any())
            {
                assetKey = _storage.Prizes.First().ImageName;
            }

            return _assetsStorage.GetIcon(assetKey);
        }
        
        public SpriteFrameSheet GetWinIcon(int winLine)
        {
            var assetKey = string.Empty;
            
            // Takes the first prize on the given line; with no prizes or no match, the lookup is
            // made with an empty key.
            if (_storage.Prizes != null && _storage.Prizes.Any(o => o.WinLineId == winLine))
            {
                assetKey = _storage.Prizes.First(o => o.WinLineId == winLine).ImageName;
            }

            return _assetsStorage.GetIcon(assetKey);
        }
    }
}
