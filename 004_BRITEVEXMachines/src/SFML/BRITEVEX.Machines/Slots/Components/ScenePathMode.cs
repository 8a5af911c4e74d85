/*
 * Lists three scene path modes, Flat, Deep and PerGame, implicitly 0, 1, 2.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    public enum ScenePathMode
    {
        Flat,
        Deep,
        PerGame
    }
}
