/*
 * Builds the actions that drive the medals button and the medals explorer dialog around a medal
 * update. Initialize looks up four scene nodes once. Every built action reaches those nodes
 * through lambdas over these fields, so Initialize must run before any of the actions is used. The
 * before-update action disables the button and waits for the dialog to show. The after-update
 * action waits, hides the dialog and restores the counter and button.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Medals;


namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    public class MedalsAdditionalAnimationBuilder {
        /// <summary>
        /// Pause in the after-update series before the dialog is hidden; defaults to 2000 in the
        /// units DelayAction takes.
        /// </summary>
        private readonly int _timeToShowMerits;

        private ControlNode _buttonArea;
        private ButtonNode _meritButton;
        private AbstractNode _counter;
        private ControlNode _explorer;

        public MedalsAdditionalAnimationBuilder(int timeToShowMerits = 2000) {
            _timeToShowMerits = timeToShowMerits;
        }

        public void Initialize(ContainerNode rootScene) {
            // The "btn_info" and "txt" nodes are searched under this button area, not the whole
            // scene.
            _buttonArea = rootScene.BfSearch<ControlNode>("btn");
            _meritButton = _buttonArea.BfSearch<ButtonNode>("btn_info");
            _counter = _buttonArea.BfSearch<AbstractNode>("txt");
            _explorer = rootScene.BfSearch<ControlNode>("medals_explorer_dialog");
        }

        /// <summary>
        /// Пункт 2 на картинке <see cref="AnimationPlayerComponent"/>
        /// </summary>
        /// <returns> Анимация инициализации кнопки мед и заданий для мед</returns>
        public AbstractIntervalAction CreateInitAnimation(int totalNumberOfMedals) {
            // Text and state change in parallel; for example, 3 medals give text "3" and state
            // "show", and 0 gives "0" and "default".
            var actionBuilder = new ParallelInterval(
                new ChangeTextAction(totalNumberOfMedals.ToString(), () => _counter, true),
                new ChangeStateAction(totalNumberOfMedals > 0 ? "show" : "default", () => _buttonArea.StateMachine, true)
            );

            return actionBuilder;
        }

        /// <summary>
        /// Пункт 5 на картинке
        /// Если число мед стало равным нулю, то кнопка не отображается. 
        /// До тех пор пока доска отображается, показываем кнопку с мед в дизейбл.
        /// </summary>
        /// <returns>Анимация перед каждым обновлением</returns>
        public AbstractIntervalAction CreateBeforeUpdateAnimation(bool isShowAnim) {
            // When false, a zero-length empty action is returned, so the caller can always place
            // this step in its series.
            if (isShowAnim) {
                // The button goes to "dis" first, then the series waits for the dialog's state
                // machine to reach "show", so the medal animations that follow play on a visible
                // dialog.
                return new SeriesAction(
                    new ChangeStateAction("dis", () => _meritButton.StateMachine, true),
                    new WaitStateAction("show", new StateMachineSource(() => _explorer.StateMachine))
                );
            }
            else {
                return new EmptyIntervalAction(0);
            }
        }

        /// <summary>
        /// Пункт 7 на картинке
        /// </summary>
        /// <returns>Анимация, выполняемая после каждого обновления</returns>
        public AbstractIntervalAction CreateAfterUpdateAnimation(int totalNumberOfMedals, bool isShowAnim) {
            if (isShowAnim) {
                // The order matters: the dialog stays up for the delay and is hidden, and only
                // then do the counter, button area and button take the new total, "show" and "up".
                return new SeriesAction(
                    new DelayAction(_timeToShowMerits),
                    new ChangeStateAction("hide", () => _explorer.StateMachine, true),
                    new ChangeTextAction(totalNumberOfMedals.ToString(), () => _counter, true),
                    new ChangeStateAction("show", () => _buttonArea.StateMachine, true),
                    new ChangeStateAction("up", () => _meritButton.StateMachine, true)
                );
            }
            else {
                return new EmptyIntervalAction(0);
            }
        }
    }
}
