/*
 * Defines navigation for the raffle screen. Each state lists the triggers it accepts and where
 * they lead, and most destinations are worked out from the raffles model at the moment a trigger
 * fires. Configure must be called before any Fire, because it builds the table and sets the
 * current state to Initialization. Model is read through the service on every access, so later
 * model changes affect later transitions.
 */
using System;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model;
using BRITEVEX.Shared.Raffles.Service;

namespace BRITEVEX.Shared.Raffles.UI
{
	public class RafflesScreenStateMachine : StateMachine<RafflesScreenStateMachine.State, RafflesScreenStateMachine.Trigger>
	{
		public enum State
		{
			Initialization = 0,
			CurrentRaffle = 1,
			TicketTypeSelection = 2,
			TicketsView = 3,
			NoRaffle = 4,
			DrawResult = 5,
			ChooseResultType = 6,
		}

		public enum Trigger
		{
			ShowDrawResult = 0,
			ShowTickets = 1,
			TicketTypeSelected = 2,
			RaffleResultTypeSelected = 3,
			RaffleExpired = 4,
			ShowCurrentRaffle = 5,
			Exit = 6,
			Back = 7,
			/// <summary>
			/// An alias with the same value as ShowCurrentRaffle, so firing it follows the same
			/// transitions.
			/// </summary>
			Machines = ShowCurrentRaffle,
		}

		private readonly IRafflesService _rafflesService;

		private IRafflesModel Model => _rafflesService.RafflesModel;

		public RafflesScreenStateMachine(IRafflesService rafflesService)
		{
			_rafflesService = rafflesService;
		}

		public void Configure()
		{
			Configuration configuration = new Configuration(State.Initialization);
			configuration.Configure(State.Initialization)
				.PermitTransition(Trigger.ShowDrawResult, State.DrawResult)
				.PermitTransition(Trigger.ShowCurrentRaffle, () => Model.NearestRaffleType == RaffleType.Invalid || DateTime.UtcNow > Model.NearestDrawTime ? State.NoRaffle : State.CurrentRaffle)
				.PermitTransition(Trigger.ShowTickets, () => Model.HaveTicketsOfSeveralRaffleTypes() ? State.TicketTypeSelection : State.TicketsView, () => Model.GetTicketsCount() > 0)
				.PermitTransition(Trigger.ShowTickets, () => Model.NearestRaffleType == RaffleType.Invalid || DateTime.UtcNow > Model.NearestDrawTime ? State.NoRaffle : State.CurrentRaffle, () => Model.GetTicketsCount() == 0);
			configuration.Configure(State.CurrentRaffle)
				.PermitTransition(Trigger.ShowTickets, () => Model.HaveTicketsOfSeveralRaffleTypes() ? State.TicketTypeSelection : State.TicketsView)
				.PermitTransition(Trigger.RaffleExpired, () => Model.NearestRaffleType == RaffleType.Invalid || DateTime.UtcNow > Model.NearestDrawTime ? State.NoRaffle : State.CurrentRaffle)
				.PermitTransition(Trigger.ShowDrawResult, () => Model.HaveResultOfSeveralRaffleTypes() ? State.ChooseResultType : State.DrawResult);
			configuration.Configure(State.TicketTypeSelection)
				.PermitTransition(Trigger.Back, State.CurrentRaffle)
				.PermitTransition(Trigger.ShowDrawResult, State.DrawResult)
				.PermitTransition(Trigger.TicketTypeSelected, State.TicketsView);
			configuration.Configure(State.TicketsView)
				.PermitTransition(Trigger.Back, () => Model.HaveTicketsOfSeveralRaffleTypes() ? State.TicketTypeSelection : State.CurrentRaffle)
				.PermitTransition(Trigger.ShowDrawResult, State.DrawResult);
			// DrawResult accepts only Exit, and other triggers fired here leave the state
			// unchanged.
			configuration.Configure(State.DrawResult)
				.PermitTransition(Trigger.Exit, () => Model.GetDrawResults().Any(r => !r.Collected) ? State.DrawResult : (Model.NearestRaffleType != RaffleType.Invalid ? State.CurrentRaffle : State.NoRaffle));
			configuration.Configure(State.NoRaffle)
				.PermitTransition(Trigger.ShowDrawResult, () => Model.HaveResultOfSeveralRaffleTypes() ? State.ChooseResultType : State.DrawResult, () => Model.GetDrawResults().Any());
			configuration.Configure(State.ChooseResultType)
				.PermitTransition(Trigger.Back, () => Model.NearestRaffleType != RaffleType.Invalid ? State.CurrentRaffle : State.NoRaffle)
				.PermitTransition(Trigger.RaffleResultTypeSelected, State.DrawResult);
			Configure(configuration);
		}
	}
}
