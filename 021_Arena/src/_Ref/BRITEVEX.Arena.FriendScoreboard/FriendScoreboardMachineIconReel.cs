/*
 * Two-slot control that places a user icon and a machine icon in one container and switches
 * between them by posting "goesUp" or "goesDown" to that container's state machine. A private
 * State records whether the control is resting on one icon or partway through a switch.
 * _switchingTask holds the running switch so a repeated request can await it. Callers set UserIcon
 * and MachineIcon before showing either icon.
 */
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Core.Controllers.Infra;
using Core.Utils;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.FriendScoreboard
{
    [MultiSceneResource(global::ContentSystem.Scenes.SceneVersion.PortraitFull, "Scoreboard/iconWithMachineAnim.object", "Scoreboard/iconWithMachineAnimHaxe.object")]
    [SceneResource(@"Scoreboard/iconWithMachineAnim.object")]
    public class FriendScoreboardMachineIconReel : UIControlV3
    {
        public ControlNode _mashineIconsContainer;
        public ContainerNode _machineIcon;
        public ContainerNode _userIcon;
        private State _state;
        /// <summary>
        /// Starts as a completed task, so awaiting it before any switch has run returns at once.
        /// </summary>
        private Task _switchingTask = TaskUtils.CompletedTask;

        public FriendScoreboardMachineIconReel(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            // Starts in the user state, so a first ShowUserIcon only makes the user icon visible
            // and plays no animation.
            _state = State.User;
        }

        /// <summary>
        /// The getter returns the slot's first child, or null when the slot is empty. The Show
        /// methods dereference it, so both slots must be filled first. The setter replaces whatever
        /// the slot held.
        /// </summary>
        public AbstractNode UserIcon
        {
            get { return _userIcon.Children.FirstOrDefault(); }
            set
            {
                _userIcon.RemoveAllChildren();
                _userIcon.AddChild(value);
            }
        }

        public AbstractNode MachineIcon
        {
            get { return _machineIcon.Children.FirstOrDefault(); }
            set
            {
                _machineIcon.RemoveAllChildren();
                _machineIcon.AddChild(value);
            }
        }

        /// <summary>
        /// Runs synchronously. It shows the user icon, hides the machine icon and snaps the
        /// container to center, and it resets the state to User without waiting for an animation.
        /// </summary>
        public  void ShowUserIconAsync() {
			UserIcon.Visible = true;
			MachineIcon.Visible = false;
			Center();
		}

        /// <summary>
        /// Reads both icons before awaiting, so the nodes that are hidden afterwards are the ones
        /// that were current at the start. If a switch to the user icon is already running, this
        /// call waits for it and returns, leaving that call to hide the machine icon. Otherwise it
        /// posts "goesDown", then hides the machine icon and recenters.
        /// </summary>
        public async Task ShowUserIcon()
        {
            var userIcon = UserIcon;
            var machineIcon = MachineIcon;

            userIcon.Visible = true;
            if (_state == State.User) return;

            if (_state == State.SwitchingToUser)
            {
                await _switchingTask;
                return;
            }

            _state = State.SwitchingToUser;
            _switchingTask = _mashineIconsContainer.PostStateMachineEventAsync("goesDown");
            await _switchingTask;
            
            machineIcon.Visible = false;
            Center();
        }

        /// <summary>
        /// Makes the machine icon visible at once. After "goesUp" completes it hides the user icon
        /// captured at the start and sets the state to Machine.
        /// </summary>
        public async Task ShowMachineIcon()
        {
            var userIcon = UserIcon;

            MachineIcon.Visible = true;
            
            if (_state == State.Machine) return;

            if (_state == State.SwitchingToMachine)
            {
                await _switchingTask;
            }

            _state = State.SwitchingToMachine;
            _switchingTask = _mashineIconsContainer.PostStateMachineEventAsync("goesUp");

            await _switchingTask;

            userIcon.Visible = false;
            _state = State.Machine;
        }

        /// <summary>
        /// Sets the state back to User as well as centering, so it ends both user paths.
        /// </summary>
        private void Center()
        {
            _state = State.User;
            MashineIconsContainer_Center();
        }
        /// <summary>
        /// Removes the icon nodes from both slots but leaves _state unchanged.
        /// </summary>
        public void Clear()
        {
            _machineIcon.RemoveAllChildren();
            _userIcon.RemoveAllChildren();
        }
        /// <summary>
        /// These helpers send events with no task to await; the switching methods use
        /// PostStateMachineEventAsync instead so they can await completion.
        /// </summary>
        public void MashineIconsContainer_Center()
        {
            _mashineIconsContainer.StateMachine.SendEvent(new ParamEvent<string>("center"));
        }

        public void MashineIconsContainer_GoesUp()
        {
            _mashineIconsContainer.StateMachine.SendEvent(new ParamEvent<string>("goesUp"));
        }

        public void MashineIconsContainer_GoesDown()
        {
            _mashineIconsContainer.StateMachine.SendEvent(new ParamEvent<string>("goesDown"));
        }
        /// <summary>
        /// Both slots are found inside MashineIconsContainer, so that container must be found
        /// first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _mashineIconsContainer = _sceneObject.FindById<ControlNode>(@"MashineIconsContainer");
            _machineIcon = _mashineIconsContainer.FindById<ContainerNode>(@"machineIcon");
            _userIcon = _mashineIconsContainer.FindById<ContainerNode>(@"userIcon");


            base.InitializeComponents();
        }

		/// <summary>
		/// Two resting states and two in-flight states.
		/// </summary>
		private enum State
		{
			User,
			Machine,
			SwitchingToUser,
			SwitchingToMachine
		}
    }
}
