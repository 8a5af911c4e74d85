namespace BRITEVEX.Machines.MiniGames.MiniGame334
{
    using System.Collections.Generic;

    using NewMinigameEngine.Core;

    /// <summary>
    /// The mini game 334 dto.
    /// </summary>
    public class MiniGame334Dto : DtoBase
    {
        /// <summary>
        /// The mask after mini game 334 declared completed
        /// </summary>
        public int[] Values;

        /// <summary>
        /// The game answer, whether is mini game 334 completed (already no bonus-levels to play).
        /// </summary>
        public bool IsFinished;

        /// <summary>
        /// The level 334 was chosen by user
        /// </summary>
        public int BonusLevel;

        /// <summary>
        /// The index of level 334 chosen (0-3, 4 means user chosen "Cash Out", negative numbers are system's)
        /// </summary>
        public int UserSelection;

        /// <summary>
        /// The amount.
        /// </summary>
        public int Amount;
    }

    /// <summary>
    /// User's additional choice dto for the 334 game
    /// </summary>
    public class Restore334Dto : MiniGame334Dto
    {
        /// <summary>
        /// Yes if user need to choose the skull
        /// </summary>
        public bool UserNeedToChooseSkullOnRestore;

        /// <summary>
        /// The selected skull indexes
        /// </summary>
        public List<int> SelectedSkullIndexes;

        /// <summary>
        /// The selected skull values
        /// </summary>
        public List<int> SelectedSkullValues;

        /// <summary>
        /// The selected item indexes.
        /// </summary>
        public List<int> SelectedItemIndexes;

        /// <summary>
        /// The selected item values.
        /// </summary>
        public List<int> SelectedItemValues;
    }
}
