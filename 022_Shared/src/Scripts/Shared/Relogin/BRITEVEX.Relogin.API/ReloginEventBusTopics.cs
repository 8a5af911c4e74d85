namespace BRITEVEX.Relogin.API.Events
{
    /// <summary>
    /// Name with parameters and description
    /// </summary>
    public static class ReloginEventBusTopics
    {
        public const string ReloginTopic = "SM.Relogin";
    }
}
