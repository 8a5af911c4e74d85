/*
 * Flips the stored sound setting and sets the master volume to match it: 1 when sound is now on, 0
 * when it is off.
 */
using Evtero;
using BRITEVEX.Contracts.Settings;
using XLog;
using Evtero.Audio;

namespace BRITEVEX.Shared
{
    public class ToggleSoundSettingsCommand : IToggleSoundSettingsCommand
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ToggleSoundSettingsCommand));
		private readonly Game _game;
		private readonly IGamerSettings _gamerSettings;


		public ToggleSoundSettingsCommand(Game game, IGamerSettings gamerSettings)
		{
			_game = game;
			_gamerSettings = gamerSettings;
		}

		public void Execute()
		{
			_gamerSettings.SoundsEnabled.Value = !_gamerSettings.SoundsEnabled.Value;
			// Reads the setting after the flip, so the volume follows the new value.
			_game.Platform.AudioDevice.MasteringVoice.Volume = _gamerSettings.SoundsEnabled.Value ? 1 : 0;
			Log.Trace("Game sound was turned " + (_gamerSettings.SoundsEnabled.Value ? "on" : "off"));
		}
	}
}
