/*
 * Describes the context of a machine view, a view context plus machine id, extended with album id,
 * name and an active flag.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.FeatureMachineCommon.Api
{
    public interface IMachineViewContext
    {
        IViewContext ViewContext { get; }
        string MachineId { get; }
    }

    public interface IMachineContext : IMachineViewContext
    {
        int AlbumId { get; }
        /// <summary>
        /// Redeclares MachineId with the same type, hiding the inherited member; one public
        /// property in an implementing class satisfies both.
        /// </summary>
        string MachineId { get; }
        string AlbumName { get; }
        bool IsActiveAlbum { get;}
    }
}
