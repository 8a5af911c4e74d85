#region using

using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.UI;

#endregion

namespace BRITEVEX.Arena.Panels.UI {
    /// <summary>
    ///     Описывает сцену, используемую для визуального представления анимации перемещения монет из арены в нижнюю панель игры.
    /// </summary>
    [SceneResource("Coins/sceneCoins@.object", ScreenConstructor.Standalone)]
    public class CoinsAnimationScene : CoinsAnimationSceneBase {
        #region protected

        /// <summary>
        ///     Описывает корневой сценовый объект, содержащий отображаемый текст с количеством монет.
        /// </summary>
        protected SceneObject _coinsRoot;

        /// <summary>
        ///     Описывает сценовый объект, содержащий отображаемый текст с количеством монет.
        /// </summary>
        protected TextSceneObject _coinsTxt;

        /// <summary>
        ///     Описывает сценовый объект цели рендеринга.
        /// </summary>
        protected RenderTargetSceneObject _original;

        #endregion

        #region public

        /// <summary>
        ///     Реализует состояние сцены.
        /// </summary>
        public void CoinsRoot_Default() {
            _coinsRoot.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        #endregion

        #region overrides

        /// <summary>
        ///     Инициализирует компоненты, связанные со сценой.
        /// </summary>
        protected override void InitializeComponents() {
            _coinsRoot = _sceneObject.FindById<SceneObject>(FastString.Make("CoinsRoot"));
            _coinsTxt = _coinsRoot.FindById<TextSceneObject>(FastString.Make("CoinsTxt"));
            _original = _coinsRoot.FindById<RenderTargetSceneObject>(FastString.Make("original"));
            base.InitializeComponents();
        }

        #endregion

        #region constructors

        /// <summary>
        ///     Создаёт новый объект типа <see cref="CoinsAnimationScene" />.
        /// </summary>
        /// <param name="rootSceneObject">Корневой сценовый объект, с которым будет ассоциирован данный компонент.</param>
        public CoinsAnimationScene(SceneObject rootSceneObject) : base(rootSceneObject) {}

        #endregion

        #region implemented abstract members of CoinsAnimationSceneBase

        /// <summary>
        ///     Устанавливает количество отображаемых на арене монет.
        /// </summary>
        public override void SetCoins(double coins) {
            _coinsTxt.Text = coins.ToCommaSeparatedString();
        }

        #endregion
    }
}
