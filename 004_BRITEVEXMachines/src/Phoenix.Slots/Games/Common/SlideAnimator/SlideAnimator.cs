using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.AbstractIntervalAnimator;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Configurations;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator
{
    /// <summary>
    /// Класс аниматора складывается из 2-х частей.
    /// 1. Присвоение значений для слайдов.
    /// 2. Анимации слайда.
    /// 
    /// Класс не изменяют время анимации слайда, а использует первоначальное время.
    /// 
    /// </summary>
    public class SlideAnimator
    {
        #region constructors

        public SlideAnimator(
                    ISliderContainer slider,
                    IFramePulse framePulser,
                    SliderAnimatorConfiguration configurations)
        {
            _slider = slider;
            _framePulser = framePulser;
            _configuration = configurations;

            _itemAmountInLoop = _slider.LoopSliderTxt.Length / _configuration.LoopStepAmount;

            CurrentState = SliderState.Idle;
            _animator = new AbstractIntervalAnimator.AbstractIntervalAnimator();
            _random = new Random();


            _compositePredicate = new CompositeSlideAnimatorPredicate(
                new ISlideAnimationPredicate[] 
                {
                    new LoopSlideAnimationPredicate(configurations.MinLoopSlideCount, configurations.PredecelerationLoopCount),
                    new StopedSlideAnimationPredicate()
                }
            );
        }

        #endregion constructors

        #region properties

        public SliderState CurrentState { get; private set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Начинает анимацию алла слота. <br/>
        /// Контролирует анимацию окончания слота.<br/>
        /// По окончанию анимации увеличения- запускает анимацию уменьшения.
        /// </summary>
        /// <param name="itemStartValues">Список значений для аниматора слота.</param>
        public void StartSliderAction(IReadOnlyList<IReadOnlyList<string>> itemStartValues)
        {
            if (CurrentState != SliderState.Idle)
            {
                throw new InvalidOperationException("Slider already started.");
            }

            _itemsStartValues = itemStartValues;
            _amountItemForStep = _itemsStartValues[0].Count;
            _animator.AnimationDoneEvent += OnAccelerationActionDone;

            _valuesForNextItems = GetRandomItemValues(_itemsStartValues);
            UpdatesText(_configuration.AccelerationItemsCount);

            _animator.StartAnimation(_framePulser, new SeriesAction(
               new ChangeStateAction(_configuration.AccelerationState, () => _slider.SliderResource.StateMachine),
               new DelayAction(_slider.AccelerationStateDuration)
           ));


            CurrentState = SliderState.Acceleration;
        }

        /// <summary>
        /// Прерывает анимацию слайда и отображает на анимации 
        ///     желаемые значения (usually win values).
        /// </summary>
        /// <param name="itemsStopValues">Список значений которые будут отображены при остановке анимации слота.</param>
        public void StopSlider(IReadOnlyList<string> itemsStopValues)
        {
            if (CurrentState != SliderState.Loop)
            {
                throw new InvalidOperationException("Slider was not start.");
            }

            _compositePredicate.SetResult();
            _itemsStopValues = itemsStopValues;
        }

        /// <summary>
        /// Фораснутая остановка анимации
        /// </summary>
        public void Interupt()
        {
            _animator.AnimationDoneEvent -= OnAccelerationActionDone;
            _animator.AnimationDoneEvent -= OnLoopActionDone;
            _animator.AnimationDoneEvent -= OnSliderStoped;

            _animator.StopAnimation();

            CurrentState = SliderState.Idle;
        }

        /// <summary>
        /// Обрабатывает окончание анимации увеличения.
        /// При окончании <code>acceleration</code>, запускает начало анимации цкла.
        /// </summary>
        private void OnAccelerationActionDone()
        {
            _animator.AnimationDoneEvent -= OnAccelerationActionDone;
            _animator.AnimationDoneEvent += OnLoopActionDone;

            StartLoopAction();

            CurrentState = SliderState.Loop;
        }

        /// <summary>
        /// Обрабатывает окончание анимации цикла.
        /// При окончании <code>loop</code> состояния, либо запускает 
        /// снова <code>loop</code> анимацию, 
        /// либо запускает анимацию уменьшения <code>deceleration</code>.
        /// </summary>
        private void OnLoopActionDone()
        {
            if (!_compositePredicate.Evaluate())
            {
                StartLoopAction();
                return;
            }

            _animator.AnimationDoneEvent -= OnLoopActionDone;
            DeaccelerationAction();
            CurrentState = SliderState.Deacceleration;
        }

        /// <summary>
        /// Обрабатывает завершение анимации уменьшения.
        /// Сиграллизирует, о том что анимация закончена.
        /// </summary>
        private void OnSliderStoped()
        {
            _animator.AnimationDoneEvent -= OnSliderStoped;
            CurrentState = SliderState.Idle;
        }

        /// <summary>
        /// Запускает анимацию цикла.
        /// </summary>
        private void StartLoopAction()
        {
            IActionBuilder loopActionBuilder = SeriesActionBuilder.CreateActionBuilder();

            for (int i = 0; i < _configuration.LoopStepAmount; i++)
            {
                int currentStep = i;
                SeriesAction oneStepAnimation = new SeriesAction(
                    new ChangeStateAction(string.Format(_configuration.LoopStatePattern, currentStep), () => _slider.SliderResource.StateMachine),
                    new DelayAction(_slider.LoopStateDuration)
                );

                oneStepAnimation.Beginning += () =>
                {
                    UpdatesLoopText(currentStep);
                };

                loopActionBuilder.Add(oneStepAnimation);
            }

            _animator.StartAnimation(
                _slider.SliderResource.StateMachine.FramePulse,
                 loopActionBuilder.Build()
            );
        }

        /// <summary>
        /// Запускает анимацию уменьшения слота.
        /// </summary>
        private void DeaccelerationAction()
        {
            _animator.AnimationDoneEvent += OnSliderStoped;

            UpdatesText(_slider.SliderTxt.Length - _amountItemForStep);
            SetItemsStopValues();

            _animator.StartAnimation(
                _slider.SliderResource.StateMachine.FramePulse,
                new WaitStateAction(_configuration.DecelerationState, new StateMachineSource(() => _slider.SliderResource.StateMachine))
            );
        }

        private void SetItemsStopValues()
        {
            ChangeValueForItems(_itemsStopValues, _slider.SliderTxt.Length - _amountItemForStep * 2);
        }

        #region text changing methods

        private void UpdatesText(int itemCount)
        {
            for (int i = 0; i < itemCount; i++)
            {
                ChangeValueForItems(_valuesForNextItems, i);

                // если значение будет изменено при завершающем кадре - текст меняется неккоректно.
                if (i < itemCount - 1)
                {
                    _valuesForNextItems = GetRandomItemValues(_itemsStartValues);
                }
            }
        }

        /// <summary>
        /// Метод для изменения значений текста внутри слайдера. <br/>
        /// Меняет значения переменных внутри <paramref name="values"/>
        /// </summary>
        /// <param name="values">Значения, что бы мы присвоили тексту на слайдере</param>
        /// <param name="startPosition">Позиция на слайдер куда будут проставленны значения</param>
        private void ChangeValueForItems(IReadOnlyList<string> values, int startPosition)
        {
            for (int i = 0; i < values.Count; i++)
            {
                _slider.SliderTxt[startPosition + i].ChangeText(values[i]);
            }
        }

        private void UpdatesLoopText(int loopStep)
        {
            ChangeTextForLoopItems(_valuesForNextItems, loopStep * _itemAmountInLoop);
            _valuesForNextItems = GetRandomItemValues(_itemsStartValues);
            ChangeTextForLoopItems(_valuesForNextItems, loopStep * _itemAmountInLoop + _amountItemForStep);
        }

        private void ChangeTextForLoopItems(IReadOnlyList<string> values, int startPosition)
        {
            for (int i = 0; i < values.Count; i++)
            {
                _slider.LoopSliderTxt[startPosition + i].ChangeText(values[i]);
            }
        }

        #endregion text changing methods

        /// <summary>
        /// Взять еще один случайный список значений из всех польсоватлеьских значений.
        /// </summary>
        /// <param name="itemsValues">Список значений для аниматора слота.</param>
        /// <returns>Случайный список значений.</returns>
        private IReadOnlyList<string> GetRandomItemValues(IReadOnlyList<IReadOnlyList<string>> itemsValues)
        {
            return itemsValues[_random.Next(0, itemsValues.Count)];
        }

        #endregion methods

        #region members

        /// <summary>
        /// Аниматор интервальных действий.
        /// </summary>
        private readonly AbstractIntervalAnimator.AbstractIntervalAnimator _animator;

        /// <summary>
        /// Параметры, обеспечивающие анимацию слайдера.
        /// </summary>
        private readonly ISliderContainer _slider;

        /// <summary>
        /// Источник псевдовременных импульсов.
        ///  Обеспечивает тиканье.
        ///  Синхронизация с кадрами.
        /// </summary>
        private readonly IFramePulse _framePulser;

        /// <summary>
        /// Конфигурация для аниматора слайдера
        /// </summary>
        private readonly SliderAnimatorConfiguration _configuration;

        /// <summary>
        /// Количество значений в одном шаге слайдера.
        /// </summary>
        private int _amountItemForStep;

        /// <summary>
        /// Количество значений в одном шаге loop слайдера.
        /// </summary>
        private readonly int _itemAmountInLoop;

        /// <summary>
        /// Значения которые представляет слайдер
        /// </summary>
        private IReadOnlyList<IReadOnlyList<string>> _itemsStartValues;

        /// <summary>
        /// Конечные значения которые представляют слайдер
        /// </summary>
        private IReadOnlyList<string> _itemsStopValues;

        /// <summary>
        /// Значения которые необходимо поставить как следующие.
        /// </summary>
        private IReadOnlyList<string> _valuesForNextItems;

        private readonly Random _random;
        private readonly ISlideAnimationPredicate _compositePredicate;

        #endregion members
    }
}
