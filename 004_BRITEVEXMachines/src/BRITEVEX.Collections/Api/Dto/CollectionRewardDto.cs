namespace BRITEVEX.Collections.Api.Dto
{
    /// <summary>A reward a completed set gives: its info is the reward's own JSON (e.g. { "skuId": 74 }, a mini game).</summary>
    public class CollectionRewardDto
    {
        public object info;
    }
}
