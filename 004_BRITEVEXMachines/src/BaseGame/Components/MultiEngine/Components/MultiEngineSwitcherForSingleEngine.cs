/*
 * Switcher for a machine with a single reel grid: every field id counts as active both before and
 * after a spin, the view reels come back as the same list without any cutting, and icons come from
 * ProviderHelper.ConvertViewReels with 0 as its second argument.
 */
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineSwitcherForSingleEngine : IMultiEngineSwitcher
    {
        public bool WasActiveGameField(int gameFieldId, SpinResponseEx response)
        {
            return true;
        }

        public bool WillBeActiveGameField(int gameFieldId, SpinResponseEx response)
        {
            return true;
        }

        public List<List<int>> ExtractSubViewReels(int gameFieldId, List<List<int>> viewReels)
        {
            return viewReels;
        }

        /// <summary>
        /// Virtual so a subclass can build icons differently.
        /// </summary>
        public virtual IReadOnlyList<ReelLinePositionIconInfo> GenerateIcons(SpinResponseEx response)
        {
            return ProviderHelper.ConvertViewReels(response.ViewReels, 0);
        }
    }
}
