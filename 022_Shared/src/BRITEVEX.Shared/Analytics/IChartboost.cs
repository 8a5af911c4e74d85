namespace BRITEVEX.Shared.Analytics
{
    /// <summary>
    /// Chartboost ads: the implementation follows the activity's lifecycle from its construction on,
    /// so resolving the service is what starts it.
    /// </summary>
    public interface IChartboost
    {
    }
}
