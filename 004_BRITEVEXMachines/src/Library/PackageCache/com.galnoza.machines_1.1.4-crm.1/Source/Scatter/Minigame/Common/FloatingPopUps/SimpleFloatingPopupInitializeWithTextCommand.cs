/*
 * Command that creates a text popup from a scene path and writes the prize pool into its total-win
 * text. It then starts the popup's animation with the given event data and exposes the popup as
 * Result.
 */
using System;
using Evtero;
using Evtero.Diagnostics;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using ContentSystem.Scenes;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	public class
		SimpleFloatingPopupInitializeWithTextCommand<T> : ICommandWithResult<T> where T : SimpleFloatingWithTextPopup {
		private readonly string _path;
		private readonly MachinesUIFactory _machineUiFactory;
		/// <summary>
		/// Passed to WithTotalWin, which shows it as comma-separated text.
		/// </summary>
		private readonly double _prizePool;

		private readonly IShowPopupEventInfo _showPopupEventInfo;

		public SimpleFloatingPopupInitializeWithTextCommand(string path, MachinesUIFactory machineUiFactory,
			double prizePool, IShowPopupEventInfo showPopupEventInfo) {
			_path = path;
			_machineUiFactory = machineUiFactory;
			_prizePool = prizePool;
			_showPopupEventInfo = showPopupEventInfo;
		}

		public void Execute() {
			// If creation or the text update throws, the same steps run once more. A second
			// failure is not caught and leaves Execute, with the animation not started.
			try {
				Result = (T)((SimpleFloatingWithTextPopup)_machineUiFactory.CreateAndInitialize<T>(
						_path, SceneVersion.V1))
					.WithTotalWin(_prizePool);
			}
			catch (Exception) {
				Result = (T)((SimpleFloatingWithTextPopup)_machineUiFactory.CreateAndInitialize<T>(
						_path, SceneVersion.V1))
					.WithTotalWin(_prizePool);
			}

			Result.StartAnimation(_showPopupEventInfo);
		}

		public T Result { get; private set; }
	}
}
