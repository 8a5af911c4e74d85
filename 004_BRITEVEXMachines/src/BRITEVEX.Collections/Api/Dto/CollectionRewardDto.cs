/*
 * Carries one collection reward whose info is kept as an untyped object.
 */
namespace BRITEVEX.Collections.Api.Dto
{
    public class CollectionRewardDto
    {
        public object info;
    }
}
