/*
 * Reduces icons that share a Position to a single icon, keeping the one with the lowest Priority
 * value. The survivors are returned sorted by Position in ascending order.
 */
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using BRITEVEX.Arena.UiConfigurations.Settings;

namespace BRITEVEX.Arena.UiConfigurations.Filters
{
   public class PositionFilter
   {
      public IconItem[] FilterIcons(IconItem[] items)
      {
         var itemsByPosition = new Dictionary<int, IconItem>();

         foreach (var item in items)
         {
            if (!itemsByPosition.ContainsKey(item.Position))
            {
               itemsByPosition.Add(item.Position, item);
            }
            else if (itemsByPosition[item.Position].Priority > item.Priority)
            {
               // Only a strictly lower Priority replaces the stored item, so on a tie the earlier
               // item stays. For example, priorities 3 then 1 at position 2 leave the item with
               // priority 1.
               itemsByPosition[item.Position] = item;
            }
         }
         
         return itemsByPosition
            .Select(d => d.Value)
            .OrderBy(i => i.Position)
            .ToArray(itemsByPosition.Count);
      }
   }
}
