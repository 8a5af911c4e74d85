/*
 * Helpers for feature builders: two overloads run a callback with a feature's model only when that
 * feature is available, and one reduces reel icon infos to their distinct icon ids.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    using Dto.Icons;
    using FeatureEvent;
    using Evtero.Ext;
    using System.Collections.Generic;

    public static class FeatureBuilderExtensions
    {
        public static void RunIfFeatureAvailable(this FeaturesEventDto featuresEventDto, string featureId, FeatureAction featureAction)
        {
            // Looks up the builder info by id and hands it to the overload below, which does the
            // availability check.
            RunIfFeatureAvailable(featuresEventDto.GetFeatureBuilderInfo(featureId), featureAction);
        }

        public static void RunIfFeatureAvailable(this IFeatureBuilderGeneralInfo builderGeneralInfo, FeatureAction featureAction)
        {
            if (builderGeneralInfo.IsAvailable)
            {
                featureAction(builderGeneralInfo.FeatureModelDto);
            }
        }

        public static int[] ToUniqueIconIndices(this ReelIconInfo[] reelIconInfos)
        {
            var  ht = new HashSet<int>();
            for (int i = 0; i < reelIconInfos.Length; i++)
            {
                // Duplicates collapse in the set, so ids 3, 5, 3 give two entries, and their order
                // follows the set rather than the reels.
                ht.Add(reelIconInfos[i].IconId);
            }
            return ht.ToArrayOrSelf();
        }
    }
}
