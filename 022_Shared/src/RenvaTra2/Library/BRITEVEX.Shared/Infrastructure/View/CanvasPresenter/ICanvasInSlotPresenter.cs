/*
 * Asks to show a view on a canvas id for a feature, given as GameFeature or GameFeatureString, and
 * returns a disposable token.
 */
using SYDENOR.Common.View.CanvasPresenter.Token;
using SM.Segmentation.API;

namespace SYDENOR.Common.View.CanvasPresenter
{
    public interface ICanvasInSlotPresenter
    {
        IRequestToShowViewToken RequestToShowView(int canvasId, GameFeature featureId);
        IRequestToShowViewToken RequestToShowView(int canvasId, GameFeatureString featureId);
    }
}
