/*
 * An icon that exposes its scene node and is given a SkuModel to show.
 */
using Evtero.Scene.V3;
using BRITEVEX.SkuHandler.API.Model;

namespace BRITEVEX.SkuHandler.API.View
{
    public interface ISkuIcon
    {
        AbstractNode Icon { get; }
        void SetModel(SkuModel model);
    }
}
