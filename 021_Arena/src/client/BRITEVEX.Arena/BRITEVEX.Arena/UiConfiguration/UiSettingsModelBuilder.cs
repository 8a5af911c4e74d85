/*
 * Turns a UiConfigurationDto into UiSettings by processing three named placeholders: bottom_left,
 * bottom_right and side_menu. For each one it finds the placeholder's items and rejects a missing,
 * null or empty list with InvalidUiConfigurationException. It then runs the items through the
 * factory's filters in order and converts the survivors to IconItem. A failure in any placeholder
 * aborts the whole build, which lets UiConfigurator fall back to another source.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.UiConfigurations.Filters;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Shared.API.Model.UiConfig;

namespace BRITEVEX.Arena.UiConfigurations
{
   public class UiSettingsModelBuilder : IUiSettingsModelBuilder
   {
      private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("UiSettingsModelBuilder");

      /// <summary>
      /// These must equal the placeholder ids in the configuration exactly, because the lookup uses
      /// ordinal string equality.
      /// </summary>
      public const string BottomLeftName = "bottom_left";
      public const string BottomRightName = "bottom_right";
      public const string SideMenuName = "side_menu";

      private readonly IUiFilterFactory _filterFactory;

      public UiSettingsModelBuilder(IUiFilterFactory filterFactory)
      {
         _filterFactory = filterFactory;
      }

      /// <summary>
      /// The bottom panel is built before the side menu, and an exception from either aborts the
      /// whole model.
      /// </summary>
      public UiSettings GetModelFromConfig(UiConfigurationDto configuration)
      {
         var bottomPanelSettings = GetBottomPanelSettings(configuration);
         var sideMenu = GetSideMenuSettings(configuration);
         return new UiSettings(bottomPanelSettings, sideMenu);
      }
      
      BottomPanelSettings GetBottomPanelSettings(UiConfigurationDto configuration)
      {
         var leftSideSettings = GetSettingsForPlaceholder(BottomLeftName, configuration);
         var rightSetSettings = GetSettingsForPlaceholder(BottomRightName, configuration);
         return new BottomPanelSettings(leftSideSettings, rightSetSettings);
      }

      SideMenuSettings GetSideMenuSettings(UiConfigurationDto configuration)
      {
         var sideMenuSettings = GetSettingsForPlaceholder(SideMenuName, configuration);
         return new SideMenuSettings(sideMenuSettings);
      }
      
      PlaceholderSettings GetSettingsForPlaceholder(string placeholderName, UiConfigurationDto configuration)
      {
         var items = GetPlaceholderItems(configuration, placeholderName);
         // Validation runs before filtering, so an empty configured list is an error, while a list
         // emptied by filters only produces a warning.
         ValidateItems(items);

         var availableItems = FilterItems(items);
         
         return new PlaceholderSettings(BuildIconItemsList(availableItems));
      }
      
      static Item[] GetPlaceholderItems(UiConfigurationDto configuration, string placeholderName)
      {
         try
         {
            // First throws when no placeholder has this id. A null configuration or placeholders
            // array also throws here, and every case is rethrown as
            // InvalidUiConfigurationException. If two placeholders share an id, the first one
            // wins.
            return configuration.placeholders.First(p => p.id == placeholderName).items;
         }
         catch (System.Exception e)
         {
            Log.Error(LogCategory.Application | LogCategory.Init, 
               "Some data is corrupted in UI Configuration", e);
            throw new InvalidUiConfigurationException("Some data is corrupted in UI Configuration", e);
         }
      }

      static void ValidateItems(Item[] items)
      {
         if (items == null || items.Length == 0)
         {
            Log.Error(LogCategory.Application | LogCategory.Init, 
               "Data is corrupted in UI Configuration. Items is null or empty");
            throw new InvalidUiConfigurationException("Data is corrupted in UI Configuration. Items is null or empty");
         }
      }

      /// <summary>
      /// Each filter receives the previous filter's output. For example, of five items, one unknown
      /// id is dropped and then one disabled feature, leaving three for the last filter. An empty
      /// result is only logged and is passed on, so the placeholder can end up with no icons.
      /// </summary>
      Item[] FilterItems(Item[] items)
      {
         Item[] toReturn = items;
         foreach (var filter in _filterFactory.GetFilters())
         {
            var filtered = filter.FilterIcons(toReturn);
            if (filtered.Length == 0)
            {
               Log.Warn(LogCategory.Application | LogCategory.Init, 
                  $"Items is empty after filter {filter.GetType()}");
            }
            toReturn = filtered;
         }

         return toReturn;
      }
      
      static IconItem[] BuildIconItemsList(Item[] items)
      {
         var settingsList = new List<IconItem>();

         foreach (var item in items)
         {
            // The id is cast to FeatureIcon and the other fields are copied unchanged, in the same
            // order as the input.
            settingsList.Add(new IconItem((FeatureIcon) item.id, item.description, item.position, item.priority));
         }

         return settingsList.ToArray();
      }
   }
}
