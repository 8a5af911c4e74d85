/*
 * Gets the info page sprite for a page number.
 */
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.InfoScreen.Interactor {
    public interface IInfoScreenInteractor {
        SpriteFrameSheet GetInfoPageSprite(int pageNumber);
    }
}
