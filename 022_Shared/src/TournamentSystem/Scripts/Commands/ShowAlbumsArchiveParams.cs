/*
 * Input for showing the albums archive: view context, cancellation token and album id. Fields are
 * public and mutable.
 */
using System.Threading;
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCards.API.Commands.Params
{
	public class ShowAlbumsArchiveParams
	{
		public IViewContext ViewContext;
		public int AlbumId;
		public CancellationToken CancellationToken;
		/// <summary>
		/// A caller that omits albumId gets -1.
		/// </summary>
		public ShowAlbumsArchiveParams(IViewContext viewContext, CancellationToken cancellationToken, int albumId = -1)
		{
			ViewContext = viewContext;
			AlbumId = albumId;
			CancellationToken = cancellationToken;
		}
	}
}
