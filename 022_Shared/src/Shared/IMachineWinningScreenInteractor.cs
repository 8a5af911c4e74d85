/*
 * Winning screen data: the real balance, the won items and sprites by image name, plus an async
 * booster refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero.Sprite;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;

namespace BRITEVEX.FeatureMachineCommon.WinningScreen.Interactor {
    public interface IMachineWinningScreenInteractor {
        double RealBalance { get; }
        IEnumerable<PrizeModel> GetWonItems();
        SpriteFrameSheet GetSprite(string imageName);
        Task RefreshBoosters();
    }
}
