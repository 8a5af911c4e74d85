/*
 * Collects personal-jackpot wins published on the internal slot bus as
 * "PersonalJackpots.ShowPopups" and turns them into one series action. The series shows one popup
 * per win, sorted by won value, then publishes "PersonalJackpots.CloseAllPopups", clears the
 * stored wins, and runs the caller's bottom-panel action. Wins arrive only through the
 * subscription set up in OnInitialize, so until a non-empty list is received,
 * ShowJackpotPopupAnimation returns just the bottom-panel step.
 */
using System.Collections.Generic;
using System.Linq;
using EventBus;
using EventBus.Extensions;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots.EventInfoType;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;

namespace BRITEVEX.Machines.Slots.Components.PersonalJackpots
{
    public class PersonalJackpotPopupAnimationComponent : SlotComponentBase
    {
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Null until the first ShowPopups message; each later message replaces it.
        /// </summary>
        private List<PersonalJackpotShowPopupEventInfo> _wonJackpotData;
        public bool ShouldJackpotsBeOrderedDescending;

        public PersonalJackpotPopupAnimationComponent(IEventBusService eventBusService)
        {
            _eventBusService = eventBusService;
        }

        protected override void OnInitialize()
        {
            _eventBusService.Subscribe<List<PersonalJackpotShowPopupEventInfo>>("InternalSlot", "PersonalJackpots.ShowPopups", data =>
            {
                _wonJackpotData = data;
            });
        }

        public AbstractIntervalAction ShowJackpotPopupAnimation(AbstractIntervalAction enableBottomPanel)
        {
            // With no wins the caller still gets its bottom-panel action back, so the panel is
            // re-enabled in either case.
            if (!IsJackpotWon)
            {
                return QuickSeriesActionBuilder.CreateActionBuilder()
                    .AddAction(enableBottomPanel)
                    .Build();
            }

            // Won values 500, 100 and 2000 are shown as 2000, 500, 100 when descending, and as
            // 100, 500, 2000 otherwise.
            var showPopup =
                (ShouldJackpotsBeOrderedDescending
                        ? _wonJackpotData.OrderByDescending(x => x.WonValue.Value)
                        : _wonJackpotData.OrderBy(x => x.WonValue.Value))
                    .Select(x =>
                        new ShowPopupAction("ReelsJackpotShowPopupEvent",
                            GameEnvironment.SlotEventDispatcher, x, true, false))
                    .Cast<AbstractIntervalAction>()
                    .ToArray();

            return QuickSeriesActionBuilder.CreateActionBuilder()
                .AddActions(showPopup)
                .AddAction(new FuncIntervalAction(OnPopupClosed))
                .AddAction(enableBottomPanel)
                .Build();
        }

        public bool IsJackpotWon => _wonJackpotData != null && _wonJackpotData.Count > 0;

        /// <summary>
        /// Clearing makes IsJackpotWon false, so the next call does not replay these popups.
        /// </summary>
        private void OnPopupClosed()
        {
            _eventBusService.PublishSimple("InternalSlot", "PersonalJackpots.CloseAllPopups");
            _wonJackpotData.Clear();
        }

        protected override void OnDispose()
        {
            _wonJackpotData?.Clear();
            base.OnDispose();
        }
    }
}
