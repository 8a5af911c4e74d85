using System.Collections.Generic;
using Evtero.Ext;

namespace Evtero.Linq.Extras
{
    /// <summary>Evtero's own copy of the Linq.Extras extensions, as the machines' anticipation builders import it
    /// (SimpleCollisionAnticipationDataBuilder).</summary>
    public static class XEnumerable
    {
        public static bool IsNullOrEmpty<T>(this List<T> source)
        {
            return EnumerableExt.IsNullOrEmpty(source);
        }
    }
}
