/*
 * Command that creates a popup of type T from a scene path through the UI factory and at once
 * starts its animation with the given event data. The popup is exposed as Result.
 */
using Evtero;
using Evtero.Diagnostics;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using ContentSystem.Scenes;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	public class SimpleFloatingPopupInitializeCommand<T> : ICommandWithResult<T>
		where T : PopupV3<Unit>, IStartable {
		private readonly string _path;
		private readonly MachinesUIFactory _machineUiFactory;
		private readonly IShowPopupEventInfo _showPopupEventInfo;

		public SimpleFloatingPopupInitializeCommand(string path,
			MachinesUIFactory machineUiFactory,
			IShowPopupEventInfo showPopupEventInfo) {
			_path = path;
			_machineUiFactory = machineUiFactory;
			_showPopupEventInfo = showPopupEventInfo;
		}

		public void Execute() {
			Result = (T)_machineUiFactory.CreateAndInitialize<T>(
				_path, SceneVersion.V1);

			Result.StartAnimation(_showPopupEventInfo);
		}

		/// <summary>
		/// Null until Execute runs. It is set before StartAnimation, so it is already assigned if
		/// the animation throws.
		/// </summary>
		public T Result { get; private set; }
	}
}
