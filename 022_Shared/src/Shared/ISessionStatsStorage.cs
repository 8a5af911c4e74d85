/*
 * Read-only sequence of the prizes gathered during the session.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Storage {
    public interface ISessionStatsStorage {
        IEnumerable<PrizeModel> Prizes { get; }
    }
}
