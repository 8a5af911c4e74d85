namespace BRITEVEX.Machines.Resources
{
    /// <summary>What a slot component's Load gets to build the resources it needs (MachineResourceManager).</summary>
    public interface IResourceBuilder
    {
        void Build<T>(string path);
    }
}
