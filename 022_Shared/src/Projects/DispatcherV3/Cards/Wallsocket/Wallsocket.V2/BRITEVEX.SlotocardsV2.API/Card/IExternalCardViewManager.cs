using System.Threading.Tasks;

namespace BRITEVEX.SlotoCardsV2.API.Card
{
    public interface IExternalCardViewManager
    {
        /// <summary>
        /// Detects all preloaded heroes/labels.
        /// </summary>
        /// <param name="affectedAlbums">Albums in which search for heroes/labels. Empty for all albums search.</param>
        /// <returns>Returns operation status. True if initialization succeed.</returns>
        Task<bool> Initialize(int[] affectedAlbums);
        
        IExternalCardView CreateCardView();

        /// <summary>
        /// Adds configured card visual components on node.
        /// </summary>
        /// <param name="view">Card view to add all card root nodes on.</param>
        /// <param name="cardId">Card asset identifier</param>
        /// <param name="availability">Card view mode. <see cref="ExternalCardAvailability"/> for details.</param>
        /// <param name="ignoreShiny">Specifies is shiny state about to be shown.</param>
        void SetupCardView(IExternalCardView view, int cardId, ExternalCardAvailability availability = ExternalCardAvailability.Current, bool ignoreShiny = false);

        IExternalCardView CreateIndicatedCardView();

        void SetupIndicatedCardView(IExternalCardView view, int cardId, ExternalCardAvailability availability = ExternalCardAvailability.Current, bool ignoreShiny = false);
    }
}
