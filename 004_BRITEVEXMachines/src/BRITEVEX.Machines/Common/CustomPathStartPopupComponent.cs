/*
 * Lets a fixed free-spins start component show custom start and retrigger popups loaded from
 * resource paths given through its two setters. Each getter override creates its popup from its
 * own path when one is set and falls back to the base popup otherwise. The two popups can
 * therefore be customized independently, and either one can be left at its default.
 */
using Linq.Extras;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.Complex;
using BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    using PartitionedStartFreespinsPopup = BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup.PartitionedStartFreespinsPopup;

    public class CustomPathStartFreespinsPopupComponent : FixedStartFreeSpinsPopupComponent
    {
        protected string StartPopupPath;
        protected string RetriggerPopupPath;

        public CustomPathStartFreespinsPopupComponent(IOverlayFactory loadingOverlayFactory)
            : base(loadingOverlayFactory)
        {
        }

        public void SetStartPopupPath(string resourcePath)
        {
            StartPopupPath = resourcePath;
        }

        public void SetRetriggerPopupPath(string resourcePath)
        {
            RetriggerPopupPath = resourcePath;
        }

        protected override PartitionedStartFreespinsPopup GetStartFreeSpinsPopup()
        {
            if (!StartPopupPath.IsNullOrEmpty())
            {
                return MachinesUIFactory.CreateAndInitialize<PartitionedStartFreespinsPopup>(StartPopupPath);
            }

            return base.GetStartFreeSpinsPopup();
        }

        /// <summary>
        /// The add-free-spins popup is driven by RetriggerPopupPath, not StartPopupPath; an empty
        /// path falls back to the base add popup.
        /// </summary>
        protected override PartitionedStartFreespinsPopup GetAddFreespinsPopup()
        {
            if (!RetriggerPopupPath.IsNullOrEmpty())
            {
                return MachinesUIFactory.CreateAndInitialize<PartitionedStartFreespinsPopup>(RetriggerPopupPath);
            }

            return base.GetAddFreespinsPopup();
        }
    }
}
