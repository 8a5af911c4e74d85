/*
 * Works the same way as AvailableFeaturesFilter, but the icon map is injected and the values are
 * GameFeatureString entries, checked through IsFeatureIdEnabled. Unmapped items pass through, and
 * the output keeps the input order.
 */
using System.Collections.Generic;
using BRITEVEX.Arena.UiConfigurations.Settings;
using SM.Segmentation.API;
using BRITEVEX.Shared.API.Model.UiConfig;

namespace BRITEVEX.Arena.UiConfigurations.Filters
{
   public class AvailableFeaturesStringFilter : IUiFilter
   {
      private readonly IFeatureProvider _featuresProvider;
      /// <summary>
      /// Supplied by UiFilterFactory as FeatureIconSegmentMap.FeatureStringIconMap. It is held by
      /// reference, so any change to that dictionary affects later filtering.
      /// </summary>
      private readonly Dictionary<FeatureIcon, GameFeatureString> _itemsToSegmentsMap;

      public AvailableFeaturesStringFilter(IFeatureProvider featuresProvider, Dictionary<FeatureIcon, GameFeatureString> itemsToSegmentsMap)
      {
         _featuresProvider = featuresProvider;
         _itemsToSegmentsMap = itemsToSegmentsMap;
      }

      public Item[] FilterIcons(Item[] items)
      {
         var availableMenuItems = new List<Item>();

         foreach (var menuItem in items)
         {
            // The item id is cast to FeatureIcon only for the lookup, so any integer id is
            // accepted and ids without an entry are kept.
            if (_itemsToSegmentsMap.ContainsKey((FeatureIcon)menuItem.id))
            {
               if (_featuresProvider.IsFeatureIdEnabled(_itemsToSegmentsMap[(FeatureIcon) menuItem.id]))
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
