/*
 * Updates machine state from a game state model, optionally together with asset streams and reel
 * icon names.
 */
using System.Collections.Generic;
using System.IO;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public interface IMachineStateManager {
        void UpdateState(GameStateModel state, Dictionary<string, Stream> assets, string[] reelIconNames);
        void UpdateState(GameStateModel state);
    }
}
