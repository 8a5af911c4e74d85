/*
 * Routes each request to show a feature's view to the presenter for the requested canvas id.
 * Presenters are built once in the constructor from the static priority config, one per configured
 * canvas id. Initialize gives each presenter the container that the factory resolves for that same
 * number used as a draw order, and Deinitialize clears them. A request for a canvas id without a
 * presenter gets the shared empty token.
 */
using System.Collections.Generic;
using SYDENOR.Common.View.CanvasFactory;
using SYDENOR.Common.View.CanvasPresenter.Configs;
using SYDENOR.Common.View.CanvasPresenter.Presenters;
using SYDENOR.Common.View.CanvasPresenter.Token;
using SM.Segmentation.API;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasPresenter
{
    public class CanvasInSlotPresenterManager : ICanvasInSlotPresenter, ICanvasInSlotInitializer
    {
        private readonly Dictionary<int, CanvasInSlotPresenter> _canvasWithPresenterMap = new Dictionary<int, CanvasInSlotPresenter>();

        public CanvasInSlotPresenterManager()
        {
            CreateCanvasWithPresenterMap();
        }

        public IRequestToShowViewToken RequestToShowView(int canvasId, GameFeature featureId)
        {
            // The enum value's name is used as the feature key, matching how the priority config
            // spells enum-based features.
            return RequestToShowViewInternal(canvasId, featureId.ToString());
        }

        public IRequestToShowViewToken RequestToShowView(int canvasId, GameFeatureString featureId)
        {
            return RequestToShowViewInternal(canvasId, featureId.Id);
        }

        public void Initialize(ICanvasFactory canvasFactory)
        {
            foreach (var canvasWithPriority in _canvasWithPresenterMap)
            {
                // The canvas id doubles as the draw order looked up in the factory. When no
                // container exists there, null is passed and that presenter shows nothing.
                var canvas = canvasFactory.ResolveContainer(canvasWithPriority.Key);
                canvasWithPriority.Value.Initialize(canvas);
            }
        }

        public void Deinitialize()
        {
            foreach (var canvasWithPriority in _canvasWithPresenterMap)
            {
                canvasWithPriority.Value.Deinitialize();
            }
        }

        private IRequestToShowViewToken RequestToShowViewInternal(int canvasId, string featureId)
        {
            if (!_canvasWithPresenterMap.ContainsKey(canvasId))
            {
                // The empty token's callbacks do nothing, so setting a view on it or disposing it
                // affects no canvas.
                return RequestToShowViewToken.Empty;
            }
            else
            {
                return _canvasWithPresenterMap[canvasId].RequestToShowView(featureId);
            }
        }

        private void CreateCanvasWithPresenterMap()
        {
            foreach (var canvasWithPriority in CanvasInSlotPriorityConfig.GetConfig())
            {
                _canvasWithPresenterMap.Add(canvasWithPriority.Key, new CanvasInSlotPresenter(canvasWithPriority.Value));
            }
        }
    }
}
