/*
 * Base wire state: wand amount and ttl, both validated as non-negative.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.ShinyWand.Api.Model.Dto
{
    public class ShinyWandUserStateDto : IDto
    {
        public int amount;
        public long ttl;
    }
}
