/*
 * Content-marked bonus lifecycle stage; Unknown is the zero default.
 */
using Evtero.Core.Services.Content;

namespace BRITEVEX.Bonuses.API.Models
{
    [ContentEnum]
    public enum BonusStage
    {
        Unknown = 0,
        Ready = 1,
        Expired = 2
    }
}
