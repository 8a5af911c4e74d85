/*
 * Keeps a list of top-panel indication selectors. It allows at most one selector per Indication,
 * and the first one added wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Promotions.Indications;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class IndicationSelectorsStorage : IIndicationSelectorsStorage
    {
        private readonly List<ITopPanelIndicationSelector> _selectors = new List<ITopPanelIndicationSelector>();

        public bool AddSelector(ITopPanelIndicationSelector selector)
        {
            // Rejects a selector that is already stored or that has the same Indication as a
            // stored one. The false result tells the caller it was not added.
            if (!_selectors.Contains(selector) && _selectors.Find(p => p.Indication == selector.Indication) == null)
            {
                _selectors.Add(selector);
                return true;
            }
            return false;
        }

        public void Remove(ITopPanelIndicationSelector selector)
        {
            _selectors.Remove(selector);
        }

        public IEnumerable<ITopPanelIndicationSelector> GetAll()
        {
            // Returns the live list, not a copy. Calling Add or Remove while a caller is
            // enumerating makes the enumerator throw.
            return _selectors;
        }
    }
}
