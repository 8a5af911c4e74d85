namespace BRITEVEX.Games.API.Model
{
    public class UpdateMachinesParams
    {
        public readonly bool WithRetry;
        public readonly int TimeoutSeconds;

        public UpdateMachinesParams(bool withRetry, int timeoutSeconds)
        {
            WithRetry = withRetry;
            TimeoutSeconds = timeoutSeconds;
        }
    }
}
