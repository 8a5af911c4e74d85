/*
 * Bonus response that reuses every CommonResponse field and adds its own JSON round-trip
 * conversion to the shared type.
 */
namespace BRITEVEX.GameNRE.Model
{
    public class NreBonusGameResponse : CommonResponse, IGameResponse
    {
        /// <summary>
        /// Always a new, empty GameResponseDto, because no spin result is passed, so bet info stays
        /// at its defaults.
        /// </summary>
        public GameResponseDto GameResponseDto => new GameResponseDto();

        public static implicit operator BRITEVEX.Shared.API.Model.GameNRE.CommonResponse(NreBonusGameResponse response)
        {
            if (response == null)
                return null;
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(response);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BRITEVEX.Shared.API.Model.GameNRE.CommonResponse>(json);
        }
    }
}
