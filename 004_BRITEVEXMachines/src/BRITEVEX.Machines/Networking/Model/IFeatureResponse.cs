/*
 * Empty marker interface that feature response types implement for grouping.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public interface IFeatureResponse
    {
    }
}
