/*
 * Two static tables link client icons to the features that gate them. FeatureIconMap maps icons to
 * GameFeature values, which AvailableFeaturesFilter checks through IsSegmentIdEnabled.
 * FeatureStringIconMap maps icons to GameFeatureString values, which AvailableFeaturesStringFilter
 * checks through IsFeatureIdEnabled. An icon absent from both tables is never hidden because of
 * feature availability.
 */
using System.Collections.Generic;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.UiConfigurations.Settings
{
   public static class FeatureIconSegmentMap
   {
      /// <summary>
      /// This is a public, mutable dictionary shared by every filter that reads it. Adding an entry
      /// makes that icon depend on the segment check.
      /// </summary>
      public static readonly Dictionary<FeatureIcon, GameFeature> FeatureIconMap = new Dictionary<FeatureIcon, GameFeature>
      {
         {FeatureIcon.Scoreboard, GameFeature.Scoreboard},
         {FeatureIcon.SlotoCards, GameFeature.SlotoCards},
         {FeatureIcon.Tournaments, GameFeature.Tournaments},
         {FeatureIcon.SlotoClub, GameFeature.SlotoClub},
         {FeatureIcon.Favorites, GameFeature.Favorites},
         {FeatureIcon.SnakesAndLadders, GameFeature.SnakesAndLadders},
         {FeatureIcon.Adventures, GameFeature.Adventures},
         {FeatureIcon.BlastGame, GameFeature.BlastGame},
         {FeatureIcon.HiddenObject, GameFeature.HiddenObject},
         {FeatureIcon.Classics, GameFeature.Classics},
         {FeatureIcon.Clans, GameFeature.Clans},
         {FeatureIcon.DoorsGame, GameFeature.DoorsGame},
         {FeatureIcon.PlayerProfile, GameFeature.PlayerProfile},
         {FeatureIcon.NewsFeed, GameFeature.NewsFeed},
         {FeatureIcon.Stash, GameFeature.Stash}
      };

      /// <summary>
      /// Both availability filters run one after the other, so an icon listed in both tables is
      /// kept only when both checks pass.
      /// </summary>
      public static readonly Dictionary<FeatureIcon, GameFeatureString> FeatureStringIconMap = new Dictionary<FeatureIcon, GameFeatureString>
      {
         {FeatureIcon.Saga, GameFeatureString.Saga},
         {FeatureIcon.LevelMap, GameFeatureString.LevelMap},
         {FeatureIcon.Auctions, GameFeatureString.Auctions},
         {FeatureIcon.Dashes, GameFeatureString.Dashes},
      };
   }
}
