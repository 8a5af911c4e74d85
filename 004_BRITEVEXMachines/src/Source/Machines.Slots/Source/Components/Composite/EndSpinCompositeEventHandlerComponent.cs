/*
 * Handles the end of each spin by running a set of popup and bonus components as composite
 * handlers while the bottom panel is disabled. On initialization it subscribes to the Stop state's
 * parameterised entry, registers the handlers, resumes the state machine and hooks Stop's exit to
 * re-enable the panel. Each handled spin response first queues DisablePanels through the game's
 * MarshalAsync, then the base class processes it.
 */
using System.Reactive.Subjects;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared.Slots.Components.Configs;

namespace BRITEVEX.Machines.Slots.Components.Composite {
    class EndSpinCompositeEventHandlerComponent : CompositeEventHandlerComponent {
        readonly MachinesEventAggregator _eventAggregator;
        protected readonly Game _game;

        public EndSpinCompositeEventHandlerComponent(ComponentFactory componentContext, MachinesEventAggregator eventAggregator, Game game)
            : base(componentContext) {
            _eventAggregator = eventAggregator;
            _game = game;
        }

        protected override void OnInitialize() {
            // The pair of lambdas gives the base class a way both to attach and to detach its
            // handler on Stop.ParamedEntered.
            Subscribe((s, a) => s.Stop.ParamedEntered += a,
                                                                                            (s, a) => s.Stop.ParamedEntered -= a);

            RegisterCompositeHandlers();

            ResumeStateMachine();

            // The panel comes back when the Stop state is exited, pairing with the disable queued
            // in Handle.
            StateMachine.Stop.Exited += EnablePanels;
        }

        /// <summary>
        /// Virtual so a derived machine can replace or extend these four handlers.
        /// </summary>
        protected virtual void RegisterCompositeHandlers() {
            this.WithHandler<FiveInRowPopupComponent>();
            this.WithHandler<MegaWinPopupComponent>();
            this.WithHandler<PiggyBankComponent>();
            this.WithHandler<LevelUpPopupComponent>();
        }

        protected override void Handle(SpinResponseEx current, SpinResponseEx previous) {
            _game.MarshalAsync(DisablePanels);
            base.Handle(current, previous);
        }


        protected virtual void EnablePanels() {
            _eventAggregator.EnableBottomPanel.OnNext(Evtero.Unit.Nothing);
        }

        protected virtual void DisablePanels() {
            _eventAggregator.DisableBottomPanel.OnNext(Evtero.Unit.Nothing);
        }
    }
}
