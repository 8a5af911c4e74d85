/*
 * Supplies a view context together with an album id, name and active flag.
 */
using SYDENOR.Common.UI;


namespace BRITEVEX.AceMachine.API.Context
{
	public interface IAceMachineContext
	{
		IViewContext ViewContext { get; }
		int AlbumId { get; }
		string AlbumName { get; }
		bool IsActiveAlbum { get; }
	}
}
