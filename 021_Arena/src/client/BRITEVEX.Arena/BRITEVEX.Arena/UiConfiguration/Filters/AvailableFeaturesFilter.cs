/*
 * Filters configuration menu items by whether their feature is switched on. Each item's id is
 * looked up as a FeatureIcon in FeatureIconMap, and the mapped GameFeature is checked with the
 * provider's IsSegmentIdEnabled. Items keep their input order.
 */
using System.Collections.Generic;
using SM.Segmentation.API;
using BRITEVEX.Shared.API.Model.UiConfig;

namespace BRITEVEX.Arena.UiConfigurations.Filters
{
   public class AvailableFeaturesFilter : IUiFilter
   {
      private readonly IFeatureProvider _featuresProvider;

      public AvailableFeaturesFilter(IFeatureProvider featuresProvider)
      {
         _featuresProvider = featuresProvider;
      }
      
      public Item[] FilterIcons(Item[] items)
      {
         var availableMenuItems = new List<Item>();
         
         var itemsToSegmentMap = Settings.FeatureIconSegmentMap.FeatureIconMap;

         foreach (var menuItem in items)
         {
            // An id with no map entry is not gated by this filter and is always kept.
            if (itemsToSegmentMap.ContainsKey((Settings.FeatureIcon)menuItem.id))
            {
               // A mapped item survives only when the provider reports its GameFeature enabled.
               if (_featuresProvider.IsSegmentIdEnabled(itemsToSegmentMap[(Settings.FeatureIcon)menuItem.id]))
               {
                  availableMenuItems.Add(menuItem);
               }
            }
            else
            {
               availableMenuItems.Add(menuItem);
            }
         }

         return availableMenuItems.ToArray();
      }
   }
}
