using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.Gallery
{
    /// <summary>
    /// Represents gallery context.
    /// </summary>
    public interface IGalleryContext
    {
        /// <summary>
        /// Gets the context view context.
        /// </summary>
        IViewContext ViewContext { get; }

        /// <summary>
        /// Gets the albumId to be first shown in gallery.
        /// </summary>
        int AlbumId { get; }

        /// <summary>
        /// Gets the iterationId which must be opened.
        /// </summary>        
        int IterationId { get; }

        /// <summary>
        /// Determines whether the gallery will have aggregated state or not.
        /// </summary>
        bool AggregatedState { get; }

        /// <summary>
        /// Gets the source of gallery request.
        /// </summary>
        GalleryOpenSource Source { get; }
    }
}
