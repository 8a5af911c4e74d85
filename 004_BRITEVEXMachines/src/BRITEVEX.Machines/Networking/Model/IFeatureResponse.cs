namespace BRITEVEX.Machines.Networking.Model
{
    /// <summary>A server response that features read their model data from (IFeatureBuilderData takes it; no member of it is read yet).</summary>
    public interface IFeatureResponse
    {
    }
}
