/*
 * Factory for GameIconView objects, offering both a bare Create and a CreateAndInitialize variant.
 */
using BRITEVEX.Shared.Machines.Views.GameIcon;

namespace BRITEVEX.Shared.Machines.Logic.GameIcon
{
    public interface IGameIconViewFactory
    {
        GameIconView Create();
        GameIconView CreateAndInitialize();
    }
}
