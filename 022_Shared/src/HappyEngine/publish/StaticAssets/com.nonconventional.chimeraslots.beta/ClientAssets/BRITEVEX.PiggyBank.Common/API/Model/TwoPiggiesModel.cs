/*
 * Keeps at most one PiggyBankModel per PiggyType in a dictionary; SetModel replaces any earlier
 * entry, and GetModel returns PiggyBankModel.Empty for a missing type.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.PiggyBank.API.Model
{
    public class TwoPiggiesModel
    {
        private readonly Dictionary<PiggyType, PiggyBankModel> _piggyModels;

        /// <summary>
        /// Sums PromotionBalance, not Balance, across all stored models: balances of 10 and 5 give
        /// 15, and no models give 0.
        /// </summary>
        public double TotalCoins
        {
            get
            {
                double result = 0;
                var models = _piggyModels.Values.ToArray();
                foreach (var model in models)
                {
                    result += model.PromotionBalance;
                }

                return result;
            }
        }

        public TwoPiggiesModel()
        {
            _piggyModels = new Dictionary<PiggyType, PiggyBankModel>();
        }

        public void SetModel(PiggyType type, PiggyBankModel data)
        {
            _piggyModels[type] = data;
        }

        public PiggyBankModel GetModel(PiggyType type)
        {
            if (_piggyModels.ContainsKey(type))
            {
                return _piggyModels[type];
            }

            return PiggyBankModel.Empty;
        }
    }
}
