/*
 * Win line data: the first prize, all prizes, the win icon overall or for a prize id, and the
 * multi-spin limit.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Game.Interactor {
    public interface IWinLineUpdateInteractor {
        PrizeModel GetFirstPrizeModel();
        IList<PrizeModel> GetAllPrizeModels();        
        SpriteFrameSheet GetWinIcon();
        SpriteFrameSheet GetWinIcon(int prizeId);
        int MultiSpinLimit { get; }
    }
}
