/*
 * Supplies LINQ filters and value extractors for engine feature triggers. The filters select
 * triggers by target, by trigger type and id, or by win type. The cross-matching methods pair each
 * trigger whose win type corresponds to another trigger's type text, using the converter, and
 * compare ids through GetIdByWinType, which reads the id carried in a trigger's first value. The
 * GetValues family flattens the Values of triggers with one win type and unboxes each element to
 * the requested type. Every result is deferred, so casts and id lookups throw only when the
 * sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Collection;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class NreFeaturesTriggerExtensions
    {
        #region Filters

        public static IEnumerable<NreFeaturesTrigger> ByTargetType(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            string targetType)
        {
            // String comparison here is ordinal and case-sensitive, as in the other text filters.
            return featuresTriggers.Where(trigger => trigger.TargetType == targetType);
        }

        public static IEnumerable<NreFeaturesTrigger> ByTarget(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            string targetType, int targetId)
        {
            // A trigger must match both the target type and the target id.
            return featuresTriggers.Where(trigger => trigger.TargetType == targetType && trigger.TargetId == targetId);
        }

        public static IEnumerable<NreFeaturesTrigger> ByTargetIds(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            IEnumerable<int> targetIds)
        {
            // Contains runs once per trigger, so an unmaterialized targetIds sequence is
            // enumerated again for every trigger; a null targetIds fails only once the result is
            // enumerated.
            return featuresTriggers.Where(trigger => targetIds.Contains(trigger.TargetId));
        }

        public static IEnumerable<NreFeaturesTrigger> ByTargetIds(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            params int[] targetIds)
        {
            // The cast selects the IEnumerable<int> overload; without it, an int[] argument binds
            // back to this params overload and the call recurses forever.
            return featuresTriggers.ByTargetIds((IEnumerable<int>)targetIds);
        }

        public static IEnumerable<NreFeaturesTrigger> ByTriggerType(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            string triggerType)
        {
            return featuresTriggers.Where(trigger => trigger.TriggerType == triggerType);
        }

        public static IEnumerable<NreFeaturesTrigger> ByTrigger(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            string triggerType)
        {
            // Alias of ByTriggerType, kept beside the overload that also takes an id.
            return featuresTriggers.ByTriggerType(triggerType);
        }

        public static IEnumerable<NreFeaturesTrigger> ByTrigger(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            string triggerType, int triggerId)
        {
            // A trigger must match both the trigger type and the trigger id.
            return featuresTriggers.Where(trigger => trigger.TriggerType == triggerType && trigger.TriggerId == triggerId);
        }

        public static IEnumerable<NreFeaturesTrigger> ByTriggerIds(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            IEnumerable<int> triggerIds)
        {
            // As with ByTargetIds, triggerIds is searched once per trigger.
            return featuresTriggers.Where(trigger => triggerIds.Contains(trigger.TriggerId));
        }

        public static IEnumerable<NreFeaturesTrigger> ByTriggerIds(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            params int[] triggerIds)
        {
            // The cast again prevents the params overload from calling itself.
            return featuresTriggers.ByTriggerIds((IEnumerable<int>)triggerIds);
        }

        public static IEnumerable<NreFeaturesTrigger> ByWinType(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            FeaturesType winType)
        {
            return featuresTriggers.Where(trigger => trigger.WinType == winType);
        }

        public static IEnumerable<NreFeaturesTrigger> GetIntersectionsByFeature(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers1,
            IEnumerable<NreFeaturesTrigger> featuresTriggers2)
        {
            // Enumerable.Intersect uses the default equality comparer of NreFeaturesTrigger. It
            // returns distinct elements of the first sequence that also occur in the second, in
            // first-sequence order, so duplicates collapse to one.
            return featuresTriggers1.Intersect(featuresTriggers2);
        }

        [Obsolete("use GetFeatureTriggerWhereWinTypeIsTriggerType")]
        public static IEnumerable<NreFeaturesTrigger> GetFeatureTriggerWhereWinTypeIsTriggerTypeOld(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            IEnumerable<NreFeaturesTrigger> allFeaturesTriggers, IFeatureTypeConverter typeConverter)
        {
            // Keeps each trigger in allFeaturesTriggers whose win type equals the converted
            // trigger type of any trigger in featuresTriggers. It compares no ids and requires an
            // explicit converter.
            return allFeaturesTriggers.Where(trigger =>
                featuresTriggers.Any(
                    featuresTrigger =>
                        trigger.WinType ==
                        typeConverter.ConvertToFeaturesType(featuresTrigger.TriggerType)));
        }

        public static IEnumerable<NreFeaturesTrigger> GetFeatureTriggerWhereWinTypeIsTriggerType(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            IEnumerable<NreFeaturesTrigger> allFeaturesTriggers, IFeatureTypeConverter typeConverter = null)
        {
            // A null converter falls back to the shared default built from the common type map.
            if (typeConverter == null)
                typeConverter = FeatureTypeConverter.DefaultFeatureTypeConverter;
            // Keeps each trigger in allFeaturesTriggers whose trigger type, converted to
            // FeaturesType, equals the win type of some trigger in featuresTriggers, and whose
            // TriggerId equals the id that trigger carries. Example: a source trigger with WinType
            // BonusGame and Values[0] = 3 selects triggers whose type text maps to BonusGame and
            // whose TriggerId is 3. Because && short-circuits, GetIdByWinType runs only after the
            // types match. A match on a win type it does not handle, such as FreeSpins, throws
            // ArgumentException during enumeration.
            return allFeaturesTriggers.Where(trigger =>
                featuresTriggers.Any(
                    featuresTrigger =>
                        featuresTrigger.WinType ==
                        typeConverter.ConvertToFeaturesType(trigger.TriggerType) &&
                        trigger.TriggerId == GetIdByWinType(featuresTrigger)));
        }

        public static IEnumerable<NreFeaturesTrigger> GetFeatureTriggerWhereWinTypeIsTriggerType(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers, FeaturesType winType,
            IEnumerable<NreFeaturesTrigger> allFeaturesTriggers, IFeatureTypeConverter typeConverter = null)
        {
            // Narrows featuresTriggers to a single win type first, then applies the overload above
            // to the narrowed set.
            return featuresTriggers.ByWinType(winType).GetFeatureTriggerWhereWinTypeIsTriggerType(allFeaturesTriggers, typeConverter);
        }

        public static IEnumerable<NreFeaturesTrigger> GetFeatureTriggerWhereTriggerTypeIsWinType(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers,
            IEnumerable<NreFeaturesTrigger> allFeaturesTriggers,
            IFeatureTypeConverter typeConverter = null)
        {
            // Same default-converter fallback as above.
            if (typeConverter == null)
                typeConverter = FeatureTypeConverter.DefaultFeatureTypeConverter;

            // Matches in the opposite direction: keeps each trigger in allFeaturesTriggers whose
            // win type, converted to text, equals the trigger type of some trigger in
            // featuresTriggers. The candidate's own carried id must also equal that trigger's
            // TriggerId. Here GetIdByWinType reads the candidate, and only after the text
            // comparison succeeds.
            return allFeaturesTriggers.Where(trigger =>
                featuresTriggers.Any(
                    featuresTrigger =>
                        featuresTrigger.TriggerType ==
                        typeConverter.ConvertToTextType(trigger.WinType) &&
                        featuresTrigger.TriggerId == GetIdByWinType(trigger)));
        }

        /// <summary>
        /// Reads the id that a trigger carries in Values[0]. For the plain id types the value is
        /// converted with Convert.ToInt32; for checkpoints and combinations the id field of the
        /// stored object is used. Convert.ToInt32 accepts boxed numbers and numeric strings, and a
        /// boxed double 2.5 becomes 2 because it rounds half to even. Any other win type throws
        /// ArgumentException.
        /// </summary>
        private static int GetIdByWinType(NreFeaturesTrigger featuresMessage)
        {
            switch (featuresMessage.WinType)
            {
                case FeaturesType.MiniGame:
                case FeaturesType.BonusGame:
                case FeaturesType.Drop:
                case FeaturesType.Lever:
                case FeaturesType.ExternalGame:
                case FeaturesType.CollectingItem:
                    return Convert.ToInt32(featuresMessage.Values[0]);

                case FeaturesType.Checkpoint:
                    {
                        // as yields null instead of throwing when Values[0] holds another class;
                        // the null check then reports that as ArgumentException.
                        var checkpointInfo = featuresMessage.Values[0] as NreCheckpointInfo;

                        if (checkpointInfo != null)
                            return checkpointInfo.id;

                        throw new ArgumentException();
                    }
                case FeaturesType.Combination:
                    {
                        // Same pattern as the checkpoint case, for combination objects.
                        var combinationInfo = featuresMessage.Values[0] as NreCombinationInfo;

                        if (combinationInfo != null)
                            return combinationInfo.id;

                        throw new ArgumentException();
                    }
                default:
                    throw new ArgumentException();
            }
        }

        #endregion Filters

        #region GetValues

        /// <summary>
        /// Hands the sequence itself, not a copy, to the collection's constructor.
        /// </summary>
        public static MinTotalBetCollection GetMinTotalBetCollection(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return new MinTotalBetCollection(featuresTriggers);
        }

        /// <summary>
        /// Each getter below fixes one win type and one element type for GetValues, so the stored
        /// values must have exactly that runtime type.
        /// </summary>
        public static IEnumerable<int> GetBonusGameValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<int>(featuresTriggers, FeaturesType.BonusGame);
        }

        public static IEnumerable<int> GetMiniGameValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<int>(featuresTriggers, FeaturesType.MiniGame);
        }

        public static IEnumerable<int> GetFreeSpinsValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<int>(featuresTriggers, FeaturesType.FreeSpins);
        }

        /// <summary>
        /// Coins values must be boxed doubles; a boxed int stored here fails the unbox.
        /// </summary>
        public static IEnumerable<double> GetCoinsValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<double>(featuresTriggers, FeaturesType.Coins);
        }

        public static IEnumerable<NreUpgradeWinInfo> GetChangeIconValues(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreUpgradeWinInfo>(featuresTriggers, FeaturesType.ChangeIcon);
        }

        public static IEnumerable<NreMoveIconInfo> GetMoveIconValues(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreMoveIconInfo>(featuresTriggers, FeaturesType.SwitchReel);
        }

        public static IEnumerable<NreReelStripMessage> GetReelStripsValues(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreReelStripMessage>(featuresTriggers, FeaturesType.ReelStrip);
        }

        public static IEnumerable<NreJackPotInfo> GetJackPotValues(
            this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreJackPotInfo>(featuresTriggers, FeaturesType.JackPot);
        }

        public static IEnumerable<int> GetNextGameFieldZonesValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            // Reads triggers of win type FreeSpinsMultiplier as int values.
            return GetValues<int>(featuresTriggers, FeaturesType.FreeSpinsMultiplier);
        }

        public static IEnumerable<double> GetPrizePoolValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<double>(featuresTriggers, FeaturesType.PrizePool);
        }

        public static IEnumerable<NreCheckpointInfo> GetCheckpointValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreCheckpointInfo>(featuresTriggers, FeaturesType.Checkpoint);
        }

        public static IEnumerable<NreCombinationInfo> GetCombinationValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreCombinationInfo>(featuresTriggers, FeaturesType.Combination);
        }

        public static IEnumerable<double> GetMultiplierValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<double>(featuresTriggers, FeaturesType.Multiplier);
        }

        public static IEnumerable<JackpotType> GetJackPotTypeValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<JackpotType>(featuresTriggers, FeaturesType.JackpotMultiplierFormula);
        }

        public static IEnumerable<int> GetCollectingItemValue(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<int>(featuresTriggers, FeaturesType.CollectingItem);
        }

        public static IEnumerable<int> GetFreeSpinsModeIdValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<int>(featuresTriggers, FeaturesType.FreespinModeId);
        }

        public static IEnumerable<NreProgressReset> GetProgressResetValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreProgressReset>(featuresTriggers, FeaturesType.ProgressReset);
        }

		public static IEnumerable<NreMoveIconInfo> GetPositionTrackerValues(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
		{
			return GetValues<NreMoveIconInfo>(featuresTriggers, FeaturesType.Position);
		}

        public static IEnumerable<NreJackpotBetRanges> GetJackpotBetRanges(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            return GetValues<NreJackpotBetRanges>(featuresTriggers, FeaturesType.JackpotBetRanges);
        }

        public static IEnumerable<T> GetValues<T>(this IEnumerable<NreFeaturesTrigger> featuresTriggers,
                                                  FeaturesType featuresType)
        {
            // Filters by win type, then flattens every value of every matching trigger in order
            // and casts each one to T. Casting a boxed value is an unbox, so the type must match
            // exactly: a boxed 5.0 read as int throws InvalidCastException, and the throw happens
            // only while enumerating.
            return featuresTriggers.ByWinType(featuresType)
                                   .SelectMany(trigger => trigger.Values.Select(o => (T)o));
        }

        public static IEnumerable<T> GetValues<T>(this IEnumerable<NreFeaturesTrigger> featuresTriggers)
        {
            // Same flattening without the win-type filter, so it only works when every value of
            // every trigger has type T.
            return featuresTriggers.SelectMany(trigger => trigger.Values.Select(o => (T)o));
        }

        #endregion GetValues
    }
}
