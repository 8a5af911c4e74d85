namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons
{
    public interface IIconLocation
    {
        /// <summary>
        /// Индекс игрового поля, частью которого является иконка - кол-во linesCount * reelCount
        /// </summary>
		int GameFieldIndex { get; }

        /// <summary>
        /// Индекс барабана
        /// </summary>
		int ReelIndex { get; }
       
        /// <summary>
        /// Индекс ряда
        /// </summary>
		int LineIndex { get; }
    }
}
