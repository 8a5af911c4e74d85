/*
 * Toggles vibration when the platform has a real vibration device and reports whether such a
 * device exists.
 */
using Evtero;
using BRITEVEX.Contracts.Settings;
using XLog;
using Evtero.Device;
using Evtero.Device.NullDevice;

namespace BRITEVEX.Shared
{
    public class ToggleVibrationSettingsCommand : IToggleVibrationSettingsCommand
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ToggleVibrationSettingsCommand));
		private readonly Game _game;
		private readonly IGamerSettings _gamerSettings;


		public ToggleVibrationSettingsCommand(Game game, IGamerSettings gamerSettings)
		{
			_game = game;
			_gamerSettings = gamerSettings;
		}

		/// <summary>
		/// Returns whether a usable device exists. With withChangeSetting false, nothing changes on
		/// such a device; without a device, the setting is forced off whatever the flag.
		/// </summary>
		public bool Execute(bool withChangeSetting)
		{
			// A null device passes the type check, so the null test is still needed.
			var needShow = !(_game.Platform.VibrationDevice is NullVibrationDevice) && _game.Platform.VibrationDevice != null;

			if (needShow)
			{
				if (withChangeSetting)
				{
					_gamerSettings.VibrationEnabled.Value = !_gamerSettings.VibrationEnabled.Value;
					_game.Platform.VibrationDevice.Mute = !_gamerSettings.VibrationEnabled.Value;

					// Turning vibration on gives an immediate default vibration, and turning it
					// off cancels any running one.
					if (_gamerSettings.VibrationEnabled.Value)
					{
						_game.Platform.VibrationDevice.Vibrate(VibrateType.Default);
					}
					else
					{
						_game.Platform.VibrationDevice.Cancel();
					}

					Log.Trace("Game vibration was turned " + (_gamerSettings.VibrationEnabled.Value ? "on" : "off"));
				}
			}
			else
			{
				_gamerSettings.VibrationEnabled.Value = false;
			}

			return needShow;
		}
	}
}
