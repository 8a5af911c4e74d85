namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Configurations
{
    /// <summary>
    /// Конфигурация именования для элементов loop.
    /// Описывает имя состояния, менеджер состояния, в котором хранятся значения 
    /// его шаблонов: 
    /// Имя таймера анимации увеличения(<code>TimerAccelerationState</code>)
    /// </summary>
    public class SliderResourceConfiguration
    {
        public SliderResourceConfiguration(
         string accelerationItemsStatePattern = "text_{0}",
         string loopItemsTextPattern = "loop_text_{0}",
         string timerAccelerationState = "timerAcceleration",
         string timerLoopState = "timerLoop")
        {
            AccelerationItemsStatePattern = accelerationItemsStatePattern;
            LoopItemsTextPattern = loopItemsTextPattern;
            TimerAccelerationState = timerAccelerationState;
            TimerLoopState = timerLoopState;
        }

        /// <summary>
        /// Паттерн элементов анимации для неаппрувленных значений.
        /// </summary>
        public string AccelerationItemsStatePattern { get; }

        /// <summary>
        /// Имя элемента внутри StateManager анимации увеличения слайдера.
        /// </summary>
        public string TimerAccelerationState { get; }

        /// <summary>
        /// Имя элемента внутри StateManager анимации цикла слайдера.
        /// </summary>
        public string TimerLoopState { get; }

        /// <summary>
        /// Паттерн для элементов анимации одного цикла анимации слайдера.
        /// </summary>
        public string LoopItemsTextPattern { get; }
    }
}
