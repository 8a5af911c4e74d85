/*
 * Swaps the stock win and lose end-of-free-spins popups for ones loaded from configurable resource
 * paths. InitData reads both paths and a flag from a feature data dictionary and stores the paths
 * through the setters. The overridden getters then create the popup from the stored path when it
 * is non-empty, and otherwise defer to the base class. The paths must be set before the base
 * component asks for a popup, or the default popups are shown.
 */
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup;
using PartitionedEndFreespinsPopup = BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup.PartitionedEndFreespinsPopup;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    internal class CustomPathEndFreespinsPopupComponent : SeparatedEndFreespinsPopupComponent,
                                                          IFeatureCore
    {
        protected string LosePopupPath;
        protected string WinPopupPath;

        public CustomPathEndFreespinsPopupComponent(EndFreespinsWithCoinsSharePopupComponentHolder componentHolder)
            : base(componentHolder)
        {
        }

        public void SetWinPopupPath(string resourcePath)
        {
            WinPopupPath = resourcePath;
        }

        public void SetLosePopupPath(string resourcePath)
        {
            LosePopupPath = resourcePath;
        }

        protected override PartitionedEndFreespinsPopup GetWinFreeSpinsPopup()
        {
            // A null or empty path means no custom popup was configured, so the base popup is used
            // instead.
            if (!WinPopupPath.IsNullOrEmpty())
            {
                var endFreespinsPopup = MachinesUIFactory.CreateAndInitialize<PartitionedEndFreespinsPopup>(WinPopupPath);

                return endFreespinsPopup;
            }

            return base.GetWinFreeSpinsPopup();
        }

        protected override PartitionedEndFreespinsPopup GetLoseFreeSpinsPopup()
        {
            if (!LosePopupPath.IsNullOrEmpty())
            {
                var endFreespinsPopup = MachinesUIFactory.CreateAndInitialize<PartitionedEndFreespinsPopup>(LosePopupPath);

                return endFreespinsPopup;
            }

            return base.GetLoseFreeSpinsPopup();
        }

        public void InitData(Dictionary<string, object> data)
        {
            // The keys SetWinPopupPath, SetLosePopupPath and WinAmountCalculator must all be
            // present. A missing key throws from the indexer, and a value of another type throws
            // from the cast.
            SetWinPopupPath((string) data["SetWinPopupPath"]);
            SetLosePopupPath((string) data["SetLosePopupPath"]);
            var winAmountFromConfig = (bool) data["WinAmountCalculator"];
            // When the flag is false, WinAmountCalculator keeps whatever value it already had.
            if (winAmountFromConfig)
            {
                WinAmountCalculator = FreeSpinWinAmountCalculator.CalculateDefault;
            }
        }
    }
}
