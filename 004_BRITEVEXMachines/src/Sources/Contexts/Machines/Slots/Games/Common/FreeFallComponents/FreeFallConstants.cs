/*
 * Holds the animation name shared by free fall line actions.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents
{
    internal class FreeFallConstants
    {
        public const string AnimationName = "anim0";
    }
}
