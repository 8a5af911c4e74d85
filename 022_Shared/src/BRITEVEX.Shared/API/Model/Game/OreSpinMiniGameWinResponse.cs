/*
 * Mini game win reply that implements IPlainResponse. possible_wins is read through
 * DictionaryConverter into an object array.
 */
using Newtonsoft.Json;

namespace BRITEVEX.Shared.API.Model.Game
{
    public class OreSpinMiniGameWinResponse : SYDENOR.Common.Dal.Model.IPlainResponse
    {
        public double bet;
        public int lines_count;
        public int free_spins_count;
        public int multiplier;
        public double piggyBankBalance;

        [JsonConverter(typeof(API.Model.GameNRE.Converters.DictionaryConverter))]
        public object[] possible_wins;

        public int winType;

        public int[] winTypes;

        public SYDENOR.Common.Dal.Model.ServiceMessage service;

        /// <summary>
        /// Read-only view of the service field, which is the only storage behind it.
        /// </summary>
        public SYDENOR.Common.Dal.Model.ServiceMessage ServiceMessage
        {
            get { return service; }
        }
    }
}
