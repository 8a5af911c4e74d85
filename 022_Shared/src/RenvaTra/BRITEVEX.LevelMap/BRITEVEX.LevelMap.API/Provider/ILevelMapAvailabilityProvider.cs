/*
 * Read-only contract that exposes two level map flags: availability and session.
 */
namespace BRITEVEX.LevelMap.API.Provider
{
    public interface ILevelMapAvailabilityProvider
    {
        bool IsLevelMapAvailable { get; }
        bool IsLevelMapSession { get; }
    }
}
