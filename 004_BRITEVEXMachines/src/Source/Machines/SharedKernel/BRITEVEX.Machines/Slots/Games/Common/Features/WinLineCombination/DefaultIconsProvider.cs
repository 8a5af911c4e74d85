/*
 * Returns the same icon id list for every spin and ignores the response.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System.Collections.Generic;
    using Contract;
    using Networking.Model;

    internal class DefaultIconsProvider : IIconsProvider
    {
        private readonly IReadOnlyList<int> _icons;

        public DefaultIconsProvider(IReadOnlyList<int> icons)
        {
            _icons = icons;
        }

        public IReadOnlyList<int> GetIconsIds(SpinResponseEx response)
        {
            return _icons;
        }
    }
}
