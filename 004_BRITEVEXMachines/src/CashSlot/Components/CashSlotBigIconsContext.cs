using Evtero;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents
{
    /// <summary>
    /// Контекст совместимости 
    /// </summary>
    public class CashSlotBigIconsContext
    {
        /// <summary>
        /// Icon, который будет показываться только в результате BigIcon-анимации (для скорости)
        /// </summary>
        public readonly int FakeBigIconId;

        /// <summary>
        /// Все иконки, которые могут быть использованы в Big-Icon-анимации
        /// </summary>
        public readonly int[] BigChipIconsIndexes;

        /// <summary>
        /// Аналогичен BigChipIconsIndexes, только для всех режимов
        /// </summary>
        public readonly int[] BigIconsIndexes;

        /// <summary>
        /// Аналогичен BigChipIconsIndexes, только включает в себя все иконки, которые могут быть при всех режимах
        /// </summary>
        public readonly int[] BigIconsForAllModes;

        /// <summary>
        /// Позиция спелленной Big-Icon-анимации в зоне видимости (относительно нее идет спаллен-анимация на барабанах)
        /// </summary>
        public readonly int[] ReelsIdForBigIcon;

        /// <summary>
        /// ID-иконок для hilow игры
        /// </summary>
        public readonly int[] HiLowIconIds;

        /// <summary>
        /// ID Scater иконки в Bonus игре
        /// </summary>
        public readonly int BigScaterId;

        /// <summary>
        /// ID Wild иконки в Bonus игре
        /// </summary>
        public readonly int BigWildId;

        /// <summary>
        /// Id события для проигрывания очистки при одиночном фриспине
        /// </summary>
        public readonly string CleanSingleIconEventId;

        /// <summary>
        /// Размер иконок большого барабана
        /// </summary>
        public readonly Size BigIconSize;      
                
        /// <summary>
        /// Положение Big-Icon в зоне видимости 
        /// </summary>
        public readonly IIconLocation BigIconPositionInViewReel;

        /// <summary>
        /// количество анимируемых иконок для шифта
        /// </summary>
        public readonly uint AmountEntityForShift;

        public CashSlotBigIconsContext(Size bigIconSize, 
                                       int fakeBigIconId, 
                                       int[] bigChipIconsIndexes, 
                                       int[] bigIconsIndexes,
                                       int[] bigIconsForAllModes,
                                       int[] reelsIdForBigIcon,
                                       int[] hiLowIconIds, 
                                       int bigScaterId,
                                       int bigWildId, 
                                       string cleanSingleIconEventId, 
                                       IIconLocation bigIconPositionInViewReel,
                                       uint amountEntityForShift)
        {            
            BigIconSize = bigIconSize;
            FakeBigIconId = fakeBigIconId;
            BigChipIconsIndexes = bigChipIconsIndexes;
            BigIconPositionInViewReel = bigIconPositionInViewReel;
            ReelsIdForBigIcon = reelsIdForBigIcon;
            HiLowIconIds = hiLowIconIds;
            BigScaterId = bigScaterId;
            BigWildId = bigWildId;
            CleanSingleIconEventId = cleanSingleIconEventId;
            BigIconsIndexes = bigIconsIndexes;
            BigIconsForAllModes = bigIconsForAllModes;
            AmountEntityForShift = amountEntityForShift;
        }
    }


}
