#region using

using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;

#endregion

namespace BRITEVEX.Arena.Panels.UI {
    /// <summary>
    ///     Описывает базовый класс, используемый для визуального представления анимации перемещения монет из арены в нижнюю панель игры.
    /// </summary>
    public abstract class CoinsAnimationSceneBase : UIControl {
        #region public

        /// <summary>
        ///     Устанавливает количество отображаемых на арене монет.
        /// </summary>
        /// <param name="coins">Количество монет.</param>
        public abstract void SetCoins(double coins);

        #endregion

        #region constructors

        /// <summary>
        ///     Создаёт новый объект типа <see cref="CoinsAnimationSceneBase" />.
        /// </summary>
        /// <param name="rootSceneObject">Корневой сценовый объект, с которым будет ассоциирован данный компонент.</param>
        protected CoinsAnimationSceneBase(SceneObject rootSceneObject) : base(rootSceneObject) {}

        #endregion
    }
}
