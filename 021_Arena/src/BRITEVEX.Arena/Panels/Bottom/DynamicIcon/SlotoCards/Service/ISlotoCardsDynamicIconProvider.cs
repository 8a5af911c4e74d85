/*
 * Declares async lookups by album id: whether an icon can be provided, and the icon node in its
 * locked or unlocked form.
 */
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
    public interface ISlotoCardsDynamicIconProvider
    {
        Task<bool> CanProvide(int albumId);
        Task<AbstractNode> GetIcon(int albumId, bool locked);
    }
}
