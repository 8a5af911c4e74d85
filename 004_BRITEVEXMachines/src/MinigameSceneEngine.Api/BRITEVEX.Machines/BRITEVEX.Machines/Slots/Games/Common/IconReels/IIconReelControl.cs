namespace BRITEVEX.Machines.Slots.Games.Common.IconReels
{
    public interface IIconReelControl
    {
        /// <summary>
        /// Устанавливает видимую иконку
        /// </summary>
        void SetVisibleIcon(int reel, int line, int iconId);

        /// <summary>
        /// Запускает циклический поворот иконок
        /// </summary>
        void StartIconReel(int reel, int line, float speed);

        /// <summary>
        /// Запускает циклический поворот иконок для одного барабана
        /// </summary>
        void StartIconReel(ReelLocation location, float speed);

        /// <summary>
        /// Запускает циклический поворот иконок для нескольких барабанов
        /// </summary>
        void StartMultipleIconReel(float speed, params ReelLocation[] locations);

        /// <summary>
        /// Меняет скорось поворота иконочных барабанов
        /// </summary>
        void ChangeIconReelSpeed(int reel, int line, float speed);

        /// <summary>
        /// Меняет скорось поворота иконочных барабанов для одного барабана
        /// </summary>
        void ChangeIconReelSpeed(ReelLocation location, float speed);

        /// <summary>
        /// Меняет скорось поворота иконочных барабанов для нескольких барабанов
        /// </summary>
        void ChangeMultipleIconReelSpeed(float speed, params ReelLocation[] locations);

        /// <summary>
        /// Приостанавливает поворот иконок показывая конкретную
        /// </summary>
        void StopIconReel(int reel, int line, int iconId);

        /// <summary>
        /// Приостанавливает поворот иконок показывая конкретную
        /// </summary>
        void StopIconReel(IconReelStopInfo stopInfo);

        /// <summary>
        /// Приостанавливает поворот иконок показывая конкретную
        /// </summary>
        void StopMultipleIconReel(params IconReelStopInfo[] stopInfos);

        /// <summary>
        /// Возвращает статус барабана
        /// </summary>
        IconReelSlotState GetIconReelState(int reel, int line);

        /// <summary>
        /// Возвращает статус барабана
        /// </summary>
        IconReelSlotState GetIconReelState(ReelLocation location);
    }
}
