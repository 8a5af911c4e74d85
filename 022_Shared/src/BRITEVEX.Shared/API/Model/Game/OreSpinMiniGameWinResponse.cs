using Newtonsoft.Json;

namespace BRITEVEX.Shared.API.Model.Game
{
    // As in the first commit's Generated/Requests.cs, which stays out.
    public class OreSpinMiniGameWinResponse : API.Infra.IPlainResponse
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

        public ServiceMessage service;

        public ServiceMessage ServiceMessage
        {
            get { return service; }
        }
    }
}
