/*
 * Holds the context handed to ace machine code: a view context plus either album details or a
 * tries count, depending on which constructor is used.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.AceMachine.API.Context
{
	public class AceMachineContext : IAceMachineContext
	{
		public AceMachineContext(IViewContext viewContext, int albumId, string albumName, bool isActiveAlbum)
		{
			ViewContext = viewContext;
			AlbumId = albumId;
			AlbumName = albumName;
			IsActiveAlbum = isActiveAlbum;
		}

		/// <summary>
		/// Leaves AlbumId at 0, AlbumName null and IsActiveAlbum false, while the other constructor
		/// leaves TriesCount at 0.
		/// </summary>
		public AceMachineContext(IViewContext viewContext, int triesCount)
		{
			ViewContext = viewContext;
			TriesCount = triesCount;
		}

		public IViewContext ViewContext { get; }
		public int TriesCount { get; }
		public int AlbumId { get; }
		public string AlbumName { get; }
		public bool IsActiveAlbum { get; }
	}
}
