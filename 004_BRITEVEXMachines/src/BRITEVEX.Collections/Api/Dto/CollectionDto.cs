namespace BRITEVEX.Collections.Api.Dto
{
    /// <summary>One collection of a set: the icon ids it collects on the reels, and (the client fills them) the reel positions those icons stand on.</summary>
    public class CollectionDto
    {
        public string id;
        public int[] icons;
        public int[] positions;
    }
}
