/*
 * Selector with a priority, its indication, a current activity check and an event when its
 * activity changes.
 */
using BRITEVEX.Promotions.Model;
using System;

namespace BRITEVEX.Promotions.Indications
{
    public interface ITopPanelIndicationSelector
    {
        int Priority { get; }

        TopPanelIndication Indication { get; }

        bool IsActive();

        event Action<bool> ActivityStateChanged;
    }
}
