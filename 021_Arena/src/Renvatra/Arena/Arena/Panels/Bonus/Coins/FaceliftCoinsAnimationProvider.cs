/*
 * Creates the coin animation scenes shown for a bonus. Phase one is a bottom-coins scene, and
 * phase two is a scene that also receives the coin count. Both scenes come from the UI factory
 * with MultiSceneResourceAttribute and the current BonusCoinsAnimationType cast to int. Because
 * that property is settable, changing it changes which variant later calls build.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.CommonViews.CoinsAnimation;

namespace BRITEVEX.Arena.Panels.Bonus.Coins
{
    public class FaceliftCoinsAnimationProvider : IBonusCoinsAnimationProvider
    {
        public BonusCoinsAnimationType BonusCoinsAnimationType { get; set; }

        private readonly IUIFactory _uiFactory;

        public FaceliftCoinsAnimationProvider(IUIFactory uiFactory, BonusCoinsAnimationType bonusCoinsCoinsAnimationType)
        {
            _uiFactory = uiFactory;
            BonusCoinsAnimationType = bonusCoinsCoinsAnimationType;
        }

        public UIControlV3 GetPhaseOneAnimation()
        {
            return _uiFactory.Create<FaceliftBottomCoinsAnimationScene, MultiSceneResourceAttribute>(true, (int)BonusCoinsAnimationType);
        }

        public UIControlV3 GetPhaseTwoAnimation(double coinsCount)
        {
            var scene = _uiFactory.Create<CoinsAnimationTrsScene, MultiSceneResourceAttribute>(true, (int)BonusCoinsAnimationType);

            scene.SetCoins(coinsCount);

            return scene;
        }

        /// <summary>
        /// Returns the phase-two scene, built exactly as GetPhaseTwoAnimation builds it for the
        /// same count.
        /// </summary>
        public UIControlV3 GetAnimation(double count)
        {
            return GetPhaseTwoAnimation(count);
        }
    }
}
