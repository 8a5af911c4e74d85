namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    /// Сущность, описывающая ид иконки (spriteId), её координаты на барабанах.
    /// </summary>
    public struct IconInfo
    {
        public int IconId;
        public int ReelId;
        public int RowId;
        public int OrdinalNumber;

        public override string ToString()
        {
            return $"Id: {IconId}, coord: ({ReelId};{RowId})";
        }
    }
}
