namespace BRITEVEX.Machines.Slots.Components
{
    //Where a component finds its scene objects: Flat (the default) "icons.object", Deep "icons/icons.object"
    public enum ScenePathMode
    {
        Flat,
        Deep,
        PerGame
    }
}
