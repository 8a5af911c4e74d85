/*
 * Creates an XInRowPopupComponentBase, building it with the supplied ComponentFactory.
 */
namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public interface IXInRowPopupComponentFactory
    {
        XInRowPopupComponentBase Create(ComponentFactory componentFactory);
    }
}
