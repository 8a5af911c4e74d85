/*
 * Options for opening the gallery, exposed read-only; only the view context is required.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.Gallery
{
    public class GalleryContext : IGalleryContext
    {
        /// <summary>
        /// Defaults: album and iteration -1, source Lobby, aggregated state off, so callers pass
        /// only what differs.
        /// </summary>
        public GalleryContext(IViewContext viewContext, int albumId = -1, int iterationId = -1, GalleryOpenSource source = GalleryOpenSource.Lobby, bool aggregatedState = false)
        {
            ViewContext = viewContext;
            AlbumId = albumId;
            IterationId = iterationId;
            AggregatedState = aggregatedState;
            Source = source;
        }
        
        public IViewContext ViewContext { get; }

        public int AlbumId { get; }

        public int IterationId { get; }

        public bool AggregatedState { get; }

        public GalleryOpenSource Source { get; }
    }
}
