/*
 * Contract for a bet feature identified by a settable Id and LevelId.
 */
namespace BRITEVEX.Machines
{
    public interface IBetFeature
    {
        int Id { get; set; }

        int LevelId { get; set; }
    }
}
