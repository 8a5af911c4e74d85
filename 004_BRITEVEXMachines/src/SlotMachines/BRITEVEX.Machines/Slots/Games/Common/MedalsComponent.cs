/*
 * Plays medal animations on channels of the shared animation player in response to simple slot
 * events. The setters must be called before initialization: OnInitialize initializes the animation
 * builder, and every event uses the data builder. The additional builder is optional, and when it
 * is null its button and dialog steps are skipped. An init event queues the init animation on
 * "InitChannel" without playing it. Medal-update and bonus-end events build an update animation
 * from the current response, queue it on "MedalUpdateChannel" and play that channel at once.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Medals;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Medals {
    /// <summary>
    /// Компонент для управления анимацией мед, последовательной мигания спрайтов мед
    /// Для создания компонента необходимо создать и инициализировать 3 класса - MedalsComponent, MedalsDataBulder, MedalsAnimationBuilder
    /// Если наследуем дополнительную анимацию - то ещё и MedalsAdditionalAnimationBuilder (пример в SM.Machines.Share.FirstDay.Slots.WinterJewels)
    /// </summary>
    public class MedalsComponent : SlotComponentBase {
        /// <summary>
        /// Taken from the animation player component at construction; every animation here is
        /// queued into it by channel name.
        /// </summary>
        private readonly IChannelControllable _animationPlayer;

        private MedalsAnimationBuilder _animationBuilder;
        private MedalsAdditionalAnimationBuilder _additionalAnimationBuilder;
        private MedalsDataBulder _dataBuilder;

        public MedalsComponent(AnimationPlayerComponent animationPlayerComponent) {
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
        }

        public void SetAnimationBuilder(MedalsAnimationBuilder animationBuilder) {
            _animationBuilder = animationBuilder;
        }

        public void SetAdditionalAnimationBuilder(MedalsAdditionalAnimationBuilder additionalAnimationBuilder) {
            _additionalAnimationBuilder = additionalAnimationBuilder;
        }

        public void SetDataBuilder(MedalsDataBulder dataBuilder) {
            _dataBuilder = dataBuilder;
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            // The builders look up their scene nodes here, so a null animation builder throws at
            // this point.
            _animationBuilder.Initialize(GameEnvironment.RootScene);

            if (_additionalAnimationBuilder != null) 
                _additionalAnimationBuilder.Initialize(GameEnvironment.RootScene);
        }

        /// <summary>
        /// The checks are independent, and the event is always passed on to base.HandleEvent, whose
        /// result is returned.
        /// </summary>
        protected override bool HandleEvent(IEvent e) {
            if (e.IsSimpleEvent("AddInitAnimationsEvent")) {
                _animationPlayer.AddInChannel("InitChannel", CreateInitAnimation());
            }

            if (e.IsSimpleEvent("MedalsUpdateEvent")) {
                // The two update triggers differ only in MedalEventType, which picks the trigger
                // type the data builder checks when it has a trigger dictionary.
                PlayAnimation(MedalEventType.MedalsCustomUpdate);
            }

            if (e.IsSimpleEvent("BonusGameEndedEvent")) {
                PlayAnimation(MedalEventType.BonusJustFinished);
            }

            return base.HandleEvent(e);
        }

        private void PlayAnimation(MedalEventType medalEventType) {
            // The action is built when the event arrives, from the response current at that
            // moment, and only then is the channel played.
            _animationPlayer.AddInChannel("MedalUpdateChannel", CreateUpdateAnimation(medalEventType));
            _animationPlayer.PlayChannel("MedalUpdateChannel");
        }

        /// <returns>Анимация инициализации мелалек и кнопки</returns>
        private AbstractIntervalAction CreateInitAnimation() {
            var builder = ParallelActionBuilder.CreateActionBuilder();

            var medals = _dataBuilder.BuildInitData(CurrentResponse);
            builder.Add(_animationBuilder.CreateInitAnimation(medals));

            if (_additionalAnimationBuilder != null) {
                // The total comes from another BuildInitData call on the same response, so it
                // equals the sum of the amounts shown on the icons.
                builder.Add(_additionalAnimationBuilder.CreateInitAnimation(_dataBuilder.GetTotalNumberOfMedals(CurrentResponse)));
            }

            return builder.Build();
        }

        /// <returns>Анимация обновления мелалек и кнопки</returns>
        private AbstractIntervalAction CreateUpdateAnimation(MedalEventType medalEventType) {
            var medals = _dataBuilder.BuildUpdateData(CurrentResponse, medalEventType);

            if (_additionalAnimationBuilder != null) {
                // The three steps run in order: disable the button and wait for the dialog,
                // animate the medals, then hide the dialog and restore the counter with the new
                // total.
                var actionBuilder = QuickSeriesActionBuilder.CreateActionBuilder();

                var sum = _dataBuilder.GetTotalNumberOfMedals(CurrentResponse);
                // An empty update list gives false, which turns both wrapper steps into empty
                // actions, so the dialog is not shown.
                var isShowAnim = medals.Count > 0;

                actionBuilder.Add(_additionalAnimationBuilder.CreateBeforeUpdateAnimation(isShowAnim));
                actionBuilder.Add(_animationBuilder.CreateUpdateAnimation(medals));
                actionBuilder.Add(_additionalAnimationBuilder.CreateAfterUpdateAnimation(sum, isShowAnim));

                return actionBuilder.Build();
            }

            // Without the additional builder, only the medal animations play.
            return _animationBuilder.CreateUpdateAnimation(medals);
        }
    }
}
