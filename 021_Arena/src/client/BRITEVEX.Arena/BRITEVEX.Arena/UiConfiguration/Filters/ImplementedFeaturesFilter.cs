/*
 * Keeps only items whose numeric id equals a value declared in the FeatureIcon enum. Each other
 * item is dropped and logged as an error, and surviving items keep their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Shared.API.Model.UiConfig;

namespace BRITEVEX.Arena.UiConfigurations.Filters
{
   public class ImplementedFeaturesFilter : IUiFilter
   {
      private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("ImplementedFeaturesFilter");
      /// <summary>
      /// Built once from every FeatureIcon value, so a new enum member automatically lets its id
      /// pass. Unboxing with Cast&lt;int&gt; requires the enum's underlying type to be int.
      /// </summary>
      private static readonly HashSet<int> ImplementedFeatures = new HashSet<int>(Enum.GetValues(typeof(FeatureIcon)).Cast<int>());
      
      public Item[] FilterIcons(Item[] items)
      {
         var availableMenuItems = new List<Item>();

         foreach (var menuItem in items)
         {
            if (ImplementedFeatures.Contains(menuItem.id))
            {
               availableMenuItems.Add(menuItem);
            }
            else
            {
               // Unknown ids are logged, not thrown, so one unsupported icon does not fail the
               // whole placeholder.
               Log.Error(LogCategory.Application | LogCategory.Init, 
                  $"Client doesn't support feature id {menuItem.id}");
            }
         }

         return availableMenuItems.ToArray();
      }
   }
}
