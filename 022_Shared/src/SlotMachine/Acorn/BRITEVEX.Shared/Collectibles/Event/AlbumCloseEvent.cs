/*
 * Empty IEvent type with no fields; only its type carries meaning.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Collectibles.Event
{
    public class AlbumCloseEvent : IEvent { }
}
