/*
 * Treats game models as equal when their GameId matches, and two nulls count as equal. GetHashCode
 * needs a non-null model.
 */
using System.Collections.Generic;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Common.Model {

public class GameModelsComparer : IEqualityComparer<GameModel> {
    public bool Equals(GameModel model1, GameModel model2) {
        return model1?.GameId == model2?.GameId;
    }

    public int GetHashCode(GameModel model) {
        return model.GameId;
    }
}

}
