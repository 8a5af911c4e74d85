/*
 * Base for share payloads; each subclass reports its sharing event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public abstract class SharingBase
    {
        public abstract SharingEvent Event { get; }
    }
}
