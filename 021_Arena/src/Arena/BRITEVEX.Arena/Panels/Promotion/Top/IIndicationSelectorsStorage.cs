/*
 * Holds top panel indication selectors. AddSelector returns a bool, so an implementation can
 * report whether the selector was added; the interface also has removal and enumeration.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    using System.Collections.Generic;

    using BRITEVEX.Promotions.Indications;

    public interface IIndicationSelectorsStorage
    {
        bool AddSelector(ITopPanelIndicationSelector selector);

        void Remove(ITopPanelIndicationSelector selector);

        IEnumerable<ITopPanelIndicationSelector> GetAll();
    }
}
