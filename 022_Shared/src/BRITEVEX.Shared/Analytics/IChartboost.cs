/*
 * Empty interface with no members, usable only as a type marker.
 */
namespace BRITEVEX.Shared.Analytics
{
    public interface IChartboost
    {
    }
}
