/*
 * Describes extra personal jackpot panel data: a holder id, a string-to-string info map and a
 * dispose event id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Contracts.Slots
{
    public interface IAdditionalPersonalJackpotPanelInfo
    {
        string HolderId { get; }
        Dictionary<string, string> PanelInfo { get; }
        string DisposeEventId { get; }
    }
}
