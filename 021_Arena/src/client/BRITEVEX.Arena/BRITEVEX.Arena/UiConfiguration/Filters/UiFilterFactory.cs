/*
 * Builds one fixed chain of filters in the constructor around a single feature provider, and
 * returns that same array on every request.
 */
using SYDENOR.Common.Controllers.Segmentation;
using BRITEVEX.Arena.UiConfigurations.Settings;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.UiConfigurations.Filters
{
   public class UiFilterFactory : IUiFilterFactory
   {
      private readonly IUiFilter[] _filters;
      public UiFilterFactory(IFeatureProvider featureProvider)
      {
         // UiSettingsModelBuilder applies these filters in array order, so ids unknown to
         // FeatureIcon are removed before the two availability checks.
         _filters = new IUiFilter[]
         {
            new ImplementedFeaturesFilter(), 
            new AvailableFeaturesFilter(featureProvider),
            new AvailableFeaturesStringFilter(featureProvider, FeatureIconSegmentMap.FeatureStringIconMap)
         };
      }

      /// <summary>
      /// Returns the shared array itself, not a copy.
      /// </summary>
      public IUiFilter[] GetFilters()
      {
         return _filters;
      }
   }
}
