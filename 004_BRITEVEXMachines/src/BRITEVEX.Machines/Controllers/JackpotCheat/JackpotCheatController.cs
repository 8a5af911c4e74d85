/*
 * UI controller that listens on the event bus for jackpot panel cheat clicks and maps the popup's
 * cheat labels to SpinCheat values. OnInitialize fills the label table and opens the bus
 * subscription, which OnDispose releases. GetJackpotCheat resolves the popup command from a
 * factory scoped to this controller and runs it with the controller as host.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Controllers.JackpotCheat
{
	public class JackpotCheatController : UIControllerBase
	{
		private readonly IEventBusService _busService;

		private readonly GameStateMachineComponent _gameStateMachineComponent;

		private readonly ICommandFactory _commandFactory;

		/// <summary>
		/// Keys are the localized button labels, so a lookup must use exactly the text that the
		/// popup shows in its type field.
		/// </summary>
		private readonly Dictionary<string, SpinCheat> _cheatsConfig = new Dictionary<string, SpinCheat>();

		private System.IDisposable _onCheatClicked;

		public JackpotCheatController(IEventBusService busService, GameStateMachineComponent gameStateMachineComponent, UIFactory uiFactory, IOverlayFactory overlayFactory, ICommandFactory commandFactory)
			: base(uiFactory, overlayFactory)
		{
			_busService = busService;
			_gameStateMachineComponent = gameStateMachineComponent;
			_commandFactory = commandFactory;
		}

		protected override void OnInitialize()
		{
			// Dictionary.Add throws on a duplicate key, so the two labels must differ and this
			// setup must run only once per instance.
			_cheatsConfig.Add(AppResources.JackpotCheat_WinJackpot, SpinCheat.JACKPOT);
			_cheatsConfig.Add(AppResources.JackpotCheat_StopOnWheel, SpinCheat.SPIN_MC);
			_onCheatClicked = _busService.SubscribeSimple("SM.Jackpots", "JackpotPanelCheatClicked", OnJackpotCheatClick);
		}

		protected override void OnStart()
		{
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_onCheatClicked.Dispose();
		}

		private async void OnJackpotCheatClick()
		{
		}

		private Task SendJackpotCheat(Tuple<string, int> cheat)
		{
			return Core.Utils.TaskUtils.CompletedTask;
		}

		/// <summary>
		/// An unknown label, such as an empty or changed type text, maps to SpinCheat.NONE instead
		/// of throwing.
		/// </summary>
		private SpinCheat GetCheatType(string cheatValue)
		{
			SpinCheat value;
			if (!_cheatsConfig.TryGetValue(cheatValue, out value))
			{
				return SpinCheat.NONE;
			}
			return value;
		}

		private Task<Tuple<string, int>> GetJackpotCheat()
		{
			return _commandFactory.WithScope(base.Scope).Get<JackpotCheatCommand>().Execute(this);
		}
	}
}
