/*
 * Immutable base holding rareness, count and total count, set once in the constructor, for package
 * and card-type models.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class InfoModelBase
    {
        public readonly int Rareness;
        public readonly int Count;
        public readonly int TotalCount;

        public InfoModelBase(int rareness, int count, int totalCount)
        {
            Rareness = rareness;
            Count = count;
            TotalCount = totalCount;
        }
    }
}
