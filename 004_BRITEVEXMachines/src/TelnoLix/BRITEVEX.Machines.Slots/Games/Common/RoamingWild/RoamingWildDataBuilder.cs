/*
 * Turns a spin response into the roaming-wild model. CustomCalculateModelDto keeps only the
 * response's feature triggers of type MOVING_ICON that have the configured trigger id and the
 * ROAMING_WILD win type, then reads their move values. GetMovingIcons converts each move's linear
 * from and to positions into icon locations found in the response's icons, and attaches a
 * multiplier looked up by the moving icon's id. The view DTO is the same model object, cast back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.RoamingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingWild
{
    public class RoamingWildDataBuilder: FeatureDataBuilderBase
    {
        /// <summary>
        /// Maps an icon id to its multiplier. Every moving icon id must be a key, or the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        protected readonly Dictionary<int, int> WildMultipliersMap;
        /// <summary>
        /// Only MOVING_ICON triggers with this id are turned into moves.
        /// </summary>
        protected readonly int MovingIconTriggerId;

        public RoamingWildDataBuilder(Dictionary<int, int> wildMultipliersMap, int movingIconTriggerId)
        {
            WildMultipliersMap = wildMultipliersMap;
            MovingIconTriggerId = movingIconTriggerId;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var moveIconInfos = featureContext.CurrentResponse.FeaturesTrigger
                .ByTriggerType("MOVING_ICON")
                .ByTriggerIds(MovingIconTriggerId)
                .ByWinType(FeaturesType.ROAMING_WILD)
                .GetMoveIconValues()
                .ToArray();

            return new RoamingWildModelDto(
                GetMovingIcons(featureContext.CurrentResponse, moveIconInfos, featureContext.CurrentResponse.ViewReels.Count));
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // The model object is also used as the view DTO; the cast throws if it is not a
            // RoamingWildModelDto.
            return (RoamingWildModelDto) featureModelDto;
        }

        private List<MoveIconInfo> GetMovingIcons(SpinResponseEx response, NreMoveIconInfo[] nreMovingIcons, int coulumnsCount)
        {
            // A null move array gives a null list. Otherwise there is one MoveIconInfo per move,
            // in response order.
            if (nreMovingIcons != null)
            {
                var movingIcons = new List<MoveIconInfo>();
                for (int i = 0; i < nreMovingIcons.Length; i++)
                {
                    var sourceIcon = GetConvertedIconLocation(response.Icons, nreMovingIcons[i].fromPosition);
                    IIconLocation destIcon;
                    // A toPosition of -1 marks a wild that leaves the reels. Its destination keeps
                    // the source's game field and line but has reel index -1, which the multiplier
                    // action source aims to the left of reel 0.
                    if (nreMovingIcons[i].toPosition != -1)
                    {
                        destIcon = GetConvertedIconLocation(response.Icons, nreMovingIcons[i].toPosition);
                    }
                    else
                    {
                        // exit position
                        destIcon = new IconLocation(sourceIcon.GameFieldIndex, -1, sourceIcon.LineIndex);
                    }
                    var wildIconInfo = new MoveIconInfo(sourceIcon, destIcon, WildMultipliersMap[nreMovingIcons[i].iconId]);

                    movingIcons.Add(wildIconInfo);
                }
                return movingIcons;
            }
            return null;
        }

        private static IIconLocation GetConvertedIconLocation(IReadOnlyList<ReelLinePositionIconInfo> icons, int linearPosition)
        {
            // Returns the first response icon whose Position equals the linear position, or null
            // if none matches.
            return icons.Where(x => x.Position == linearPosition).FirstOrDefault();
        }

    }
}
