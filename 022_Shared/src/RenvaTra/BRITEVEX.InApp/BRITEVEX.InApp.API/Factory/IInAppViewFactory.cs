/*
 * Factory contract that asynchronously creates the coins container view item.
 */
using System.Threading.Tasks;
using BRITEVEX.InApp.API.View;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Factory
{
    public interface IInAppViewFactory
    {
        Task<IInAppCoinsContainerItem> CreateCoinsContainerItem();
    }
}
