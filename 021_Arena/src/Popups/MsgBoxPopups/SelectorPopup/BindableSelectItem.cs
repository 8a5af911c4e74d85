/*
 * Holds selector items plus a ModelChanged callback that SelectorPopup subscribes to so it can
 * refresh its list.
 */
using System;

namespace BRITEVEX.Arena.Dev.UI
{
    public class BindableSelectItems
    {
        public SelectItemModel[] SelectItems;
        /// <summary>
        /// Starts as an empty delegate, so invoking it with no subscribers does not throw.
        /// </summary>
        public Action ModelChanged = () => {};
    }
}
