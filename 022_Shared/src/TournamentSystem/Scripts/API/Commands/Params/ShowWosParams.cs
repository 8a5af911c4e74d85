/*
 * Immutable bundle of the view context, album id, collection id and shiny album info for showing
 * Wos; each value is set once.
 */
using SYDENOR.Common.UI;
using BRITEVEX.SlotoCardsV2.API.Wos;

namespace BRITEVEX.SlotoCards.API.Commands.Params
{
	public class ShowWosParams
	{
		public ShowWosParams(IViewContext viwContext, int albumId, int collectionId, WosShinyAlbumInfo shinyAlbumInfo)
		{
			ViewContext = viwContext;
			AlbumId = albumId;
			CollectionId = collectionId;
			ShinyAlbumInfo = shinyAlbumInfo;
		}

		public IViewContext ViewContext { get; }
		public int AlbumId { get; }

		public int CollectionId { get; }

		public WosShinyAlbumInfo ShinyAlbumInfo { get; }
	}
}
