#region using

using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;

#endregion

namespace BRITEVEX.Arena.Panels.UI {
    /// <summary>
    ///     Описывает класс, используемый для визуального представления анимации перемещения монет из арены в нижнюю панель игры.
    /// </summary>
    [SceneResource("Coins/BottomCoins/sceneBottomBarCoins.object", ScreenConstructor.Standalone)]
    public class BottomCoinsAnimationScene : UIControl {
        #region constructors

        /// <summary>
        ///     Создаёт новый объект типа <see cref="BottomCoinsAnimationScene" />.
        /// </summary>
        /// <param name="rootSceneObject">Корневой сценовый объект, с которым будет ассоциирован данный компонент.</param>
        public BottomCoinsAnimationScene(SceneObject rootSceneObject) : base(rootSceneObject) {}

        #endregion
    }
}
