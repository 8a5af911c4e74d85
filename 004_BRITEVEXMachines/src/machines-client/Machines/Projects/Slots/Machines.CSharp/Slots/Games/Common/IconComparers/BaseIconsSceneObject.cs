/*
 * Gives the icon scene object a draw order comparer. It is a composite of BaseIconsComparer, built
 * from the topmost and priority icon lists, followed by DrawIconsTogetherComparer.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.IconComparers
{
    public class BaseIconsSceneObject : IconsSceneObject
    {
        public BaseIconsSceneObject(Game game, int[] topMostVisibilityIcons, int[] priorityVisibilityIcons) : base(game)
        {
            var basicIconComparer = new BaseIconsComparer(topMostVisibilityIcons, priorityVisibilityIcons);
            IconDrawOrderComparer =
                new CompositeComparer<ReelsEngine.IconsInfo>(basicIconComparer, new DrawIconsTogetherComparer());
        }
    }
}
