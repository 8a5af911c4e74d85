/*
 * Creates game icon nodes, either empty or filled from a view model.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.View
{
    public interface IGameIconFactory
    {
        IGameIconNode CreateIcon();
        IGameIconNode CreateIcon(GameIconViewModel iconView);
    }
}
