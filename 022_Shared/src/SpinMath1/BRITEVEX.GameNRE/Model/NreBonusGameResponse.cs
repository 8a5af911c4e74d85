namespace BRITEVEX.GameNRE.Model
{
    public class NreBonusGameResponse : CommonResponse, IGameResponse
    {
        public GameResponseDto GameResponseDto => new GameResponseDto();

        // The bonus answer as the machines read it (IGameApi's CommonResponse, the API model of the same server fields):
        // NreBonusResponseProvider hands it on so, read again from the same JSON.
        public static implicit operator BRITEVEX.Shared.API.Model.GameNRE.CommonResponse(NreBonusGameResponse response)
        {
            if (response == null)
                return null;
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(response);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<BRITEVEX.Shared.API.Model.GameNRE.CommonResponse>(json);
        }
    }
}
