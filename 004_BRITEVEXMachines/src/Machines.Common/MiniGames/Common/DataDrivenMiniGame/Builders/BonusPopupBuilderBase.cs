/*
 * Builds a bonus popup scene of type T and the interval actions run around its show and hide.
 * CreatePopup must run first, because both action methods read Popup's scene. The finish builder
 * needs a BonusFinishPopupContext, which carries the texts, ids, sharing settings and scene path
 * that FinishPopupBase is constructed with.
 */
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using NewMinigameEngine.Core;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.MiniGames.Common.Popups;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public abstract class BonusPopupBuilderBase<T> where T : SceneBase
    {
        /// <summary>
        /// Chooses whether DoBeforeShow waits on the "show" state or only changes to it.
        /// </summary>
        private readonly bool _useWaitActionForShowPopup;
        /// <summary>
        /// Null until CreatePopup runs.
        /// </summary>
        public T Popup;

        protected BonusPopupBuilderBase(bool useWaitActionForShowPopup = true)
        {
            _useWaitActionForShowPopup = useWaitActionForShowPopup;
        }

        public virtual AbstractIntervalAction DoBeforeShow(
            BonusDtoBase bonusGameDto)
        {
            var control = Popup.Scene.FindByControl();
            // The state machine is read inside the lambda, so the control's machine is fetched
            // when the action uses it, not when the action is built.
            return _useWaitActionForShowPopup
                ? (AbstractIntervalAction)new WaitStateAction("show", new StateMachineSource(() => control.StateMachine))
                : new ChangeStateAction("show", () => control.StateMachine);
        }

        public virtual AbstractIntervalAction DoBeforeHide(
            BonusDtoBase bonusGameDto)
        {
            var control = Popup.Scene.FindByControl();

            // A popup without a "hide" state gets a zero-length empty action, so callers can still
            // sequence a hide step.
            AbstractIntervalAction action = control.StateMachine.FindStateById("hide") == null
                ? (AbstractIntervalAction)new EmptyIntervalAction(0)
                : new WaitStateAction("hide", new StateMachineSource(() => control.StateMachine));

            return action;
        }

        public void CreatePopup(BonusPopupContextBase popupContext = null)
        {
            Popup = CustomCreatePopup(popupContext);
        }

        /// <summary>
        /// The context is optional here, but a subclass may require a specific context type.
        /// </summary>
        protected abstract T CustomCreatePopup(BonusPopupContextBase popupContext = null);
    }

    /// <summary>
    /// Carries the scene path a popup is created from.
    /// </summary>
    public class BonusPopupContextBase
    {
        public readonly string ScenePath;

        public BonusPopupContextBase(string scenePath)
        {
            ScenePath = scenePath;
        }
    }

    public class BonusFinishPopupBuilderBase : BonusPopupBuilderBase<FinishPopupBase>
    {
        public BonusFinishPopupBuilderBase(bool useWaitActionForShowPopup = true) :
            base(useWaitActionForShowPopup)
        {
        }

        protected override FinishPopupBase CustomCreatePopup(BonusPopupContextBase popupContext)
        {
            // The context must be a BonusFinishPopupContext. A null context makes the next member
            // access throw, and another context type fails the cast.
            var context = (BonusFinishPopupContext) popupContext;

            // MachinePopupSharingSettings is dereferenced, so it must not be null.
            return new FinishPopupBase(
                context.Formula,
                context.TotalWin,
                context.TotalWinIdIds,
                context.FormulaTextIdIds,
                context.MachinePopupSharingSettings.MachinePopupSharingEnabled,
                context.WinType,
                context.BackButtonId,
                context.ShareCheckBoxId,
                context.ScenePath,
                context.CustomInitAction,
                context.HasShare
            );
        }
    }

    public class BonusFinishPopupContext : BonusPopupContextBase
    {
        public readonly string Formula;

        public readonly string TotalWin;

        public readonly string[] TotalWinIdIds;

        public readonly string[] FormulaTextIdIds;

        public readonly WinType WinType;

        public readonly string BackButtonId;
        public readonly string ShareCheckBoxId;

        public readonly Settings.MachinePopupSharingSettings MachinePopupSharingSettings;

        public readonly System.Action<SceneBase> CustomInitAction;

        public readonly bool HasShare;

        /// <summary>
        /// Only the texts, id arrays and sharing settings are required. The button ids, scene path,
        /// win type and share flag fall back to the defaults shown.
        /// </summary>
        public BonusFinishPopupContext(string formula,
            string totalWin,
            string[] totalWinIdIds,
            string[] formulaTextIdIds,
            Settings.MachinePopupSharingSettings machinePopupSharingSettings,
            WinType winType = WinType.None,
            string backButtonId = "btn_backToGame",
            string shareCheckBoxId = "ckx_share",
            string scenePath = "bonus/win/scene.object",
            System.Action<SceneBase> customInitAction = null,
            bool hasShare = true) :
            base(scenePath)
        {
            Formula = formula;
            TotalWin = totalWin;
            TotalWinIdIds = totalWinIdIds;
            FormulaTextIdIds = formulaTextIdIds;
            MachinePopupSharingSettings = machinePopupSharingSettings;
            WinType = winType;
            BackButtonId = backButtonId;
            ShareCheckBoxId = shareCheckBoxId;
            CustomInitAction = customInitAction;
            HasShare = hasShare;
        }
    }
}
