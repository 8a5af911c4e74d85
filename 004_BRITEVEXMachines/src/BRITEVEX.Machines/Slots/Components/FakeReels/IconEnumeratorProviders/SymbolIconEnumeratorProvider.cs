/*
 * Builds a SymbolEnumerator sized by the slot's columns and rows over its symbols. It reads
 * SlotParams from the data source stored by Initialize, which must run first.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.IconEnumeratorProviders
{
    public class SymbolIconEnumeratorProvider : IconEnumeratorProviderBase
    {
        public override IIconEnumerator CreateIconEnumerator()
        {
            var localSlotParams = ConfigDataSource.SlotParams;
            return new SymbolEnumerator(localSlotParams.SlotColumns, localSlotParams.SlotRows,
                                        (IEnumerable<Symbol>)localSlotParams.Symbols, a => a, null, false);
        }
    }
}
