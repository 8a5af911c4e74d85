/*
 * Declares one presentable item: settable Hidden and DrawOrder, a read-only bounding rectangle,
 * transform model and scene node, and an awaitable Appearance step.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Models;
using Evtero.Scene.V3;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.View
{
    public interface IMultipleItemsPresentationItem
    {
	    bool Hidden { get; set; }
	    int DrawOrder { get; set; }
	    Rectangle ItemBoundingRect { get; }
	    TransformModel ItemTransformModel { get; }
	    AbstractNode Node { get; }

	    Task<Unit> Appearance();
    }
}
