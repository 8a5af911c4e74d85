/*
 * Serves vibration requests arriving on the event bus by forwarding the requested type to the
 * platform vibration device, then replying with an empty result.
 */
using BRITEVEX.Arena.Contracts;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using EventBus.Events.Data;
using Evtero;
using Evtero.Device;
using BRITEVEX.EventBusExtensions.RequestCommands;

namespace BRITEVEX.Arena.Vibration
{
	using Game = Evtero.Game;
	public  class VibrationPlayCommand : IEventBusRequestCommand<VibrateData, UnitSerializable>
	{
		private readonly Game _game;
		public VibrationPlayCommand(Game game)
		{
			_game = game;
		}

		public Task<UnitSerializable> Execute(VibrateData arg, CancellationTokenSource cancellationTokenSource)
		{
			// The numeric type is cast straight to the engine's VibrateType. With no vibration
			// device, nothing happens and the reply is still sent.
			_game.Platform.VibrationDevice?.Vibrate((VibrateType)arg.VibrateType);
			return Task.FromResult(UnitSerializable.Nothing);
		}
	}
}
