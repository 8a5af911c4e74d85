namespace BRITEVEX.Machines.Resources
{
    /// <summary>Something a preloader strategy loads: a slot component or a minigame scene builds its resources.</summary>
    public interface IResourceLoader
    {
        void Load(IResourceBuilder resourceBuilder);
    }
}
