namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
    public interface IDrawableSnapshot
    {
        /// <summary> Returns Id of a game object assigned to a reel </summary>
        int GetDrawableId(int reelIndex);

        /// <summary> Assigns Id of a game object to a reel </summary>
        void SetDrawableId(int reelIndex, int id);
    }
}
