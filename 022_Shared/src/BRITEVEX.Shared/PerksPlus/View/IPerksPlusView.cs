/*
 * Perks Plus view that raises an event when its button is clicked and can show or hide its
 * indication.
 */
using System;

namespace BRITEVEX.Shared.PerksPlus.View
{
    public interface IPerksPlusView
    {
        event Action PerksPlusButtonClicked;

        void ShowPerksPlusIndication();
        void HidePerksPlusIndication();
    }
}
