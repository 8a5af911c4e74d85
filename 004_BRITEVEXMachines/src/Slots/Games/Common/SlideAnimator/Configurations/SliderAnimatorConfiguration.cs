namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Configurations
{
    /// <summary>
    /// Базовая конфигурация для аниматора слайдера.
    /// </summary>
    public class SliderAnimatorConfiguration
    {
        #region constructors

        public SliderAnimatorConfiguration(
           int loopStepAmount = 2,
           int accelerationItemsCount = 2,
           int predecelationLoopCount = 0,
           int minLoopSlideCount = 6,
           string accelerationState = "acceleration",
           string decelerationState = "deceleration",
           string loopStatePattern = "loop{0}")
        {
            LoopStepAmount = loopStepAmount;
            AccelerationItemsCount = accelerationItemsCount;
            PredecelerationLoopCount = predecelationLoopCount;
            MinLoopSlideCount = minLoopSlideCount;
            AccelerationState = accelerationState;
            DecelerationState = decelerationState;
            LoopStatePattern = loopStatePattern;
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Количество видимых значений для одного шага в цикле анимации.
        /// </summary>
        public int LoopStepAmount { get; }

        /// <summary>
        /// Количество значений изменяемых перед запуском loop анимации.
        /// </summary>
        public int AccelerationItemsCount { get; }

        /// <summary>
        /// Количество дополнительных циклов при которых слайд можно остановить.
        /// Учитывается в общем <see cref="MinLoopSlideCount"/> количестве
        /// </summary>
        public int PredecelerationLoopCount { get; }

        /// <summary>
        /// Минимаьное количество повторного цикла, не считая 
        /// добавочного от <see cref="PredecelerationLoopCount"/>
        /// </summary>
        public int MinLoopSlideCount { get; }

        /// <summary>
        /// Состояние аниматора при росте анимации слайда
        /// </summary>
        public string AccelerationState { get; }

        /// <summary>
        /// Состояние аниматора при убывании анимации слайда
        /// </summary>
        public string DecelerationState { get; }

        /// <summary>
        /// Формат строки трансформации имени состояния с номером цыкла анимации
        /// </summary>
        public string LoopStatePattern { get; }

        #endregion properties
    }
}
