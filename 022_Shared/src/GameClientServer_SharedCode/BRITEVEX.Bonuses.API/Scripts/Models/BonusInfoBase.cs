/*
 * Empty common base class from which the bonus payload models here derive.
 */
namespace BRITEVEX.Bonuses.API.Models
{
    public class BonusInfoBase
    {
    }
}
