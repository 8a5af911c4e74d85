/*
 * Turns a spin response into the expanding-wild model DTO. From the ICON_REPLACEMENT trigger it
 * picks the replacements that started from the expanding wild id. For each one, it collects the
 * icons on the same game field and reel that now show the expanded wild id. It pairs each such
 * cell with the icon id that cell held before replacement. The view DTO is the model DTO itself.
 */
using System.Linq;
using System.Collections.Generic;

using Evtero.Ext;

using BRITEVEX.GameNRE.Model;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild.Dtos;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild
{
    public class ExpandingWildFeatureDataBuilder : FeatureDataBuilderBase
    {
        /// <summary>
        /// Id of the wild that triggers the expansion; matched against fromIcon.
        /// </summary>
        private readonly int _expandingWildIconId;
        /// <summary>
        /// Id that the expanded cells end up with; matched against toIcon and against icon ids in
        /// the response.
        /// </summary>
        private readonly int _expandedWildIconId;

        public ExpandingWildFeatureDataBuilder(int expandingWildIconIdId,
            int expandedWildIconIdId)
        {
            _expandingWildIconId = expandingWildIconIdId;
            _expandedWildIconId = expandedWildIconIdId;
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Works because ExpandingWildModelDto implements both interfaces; any other model DTO
            // would fail this cast.
            return (IFeatureViewDto)featureModelDto;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            return GetWildIconsInWinLines(featureContext);
        }

        private ExpandingWildModelDto GetWildIconsInWinLines(IResponseFeatureContext featureContext)
        {
            // Only replacements whose source icon is the expanding wild count as expansion
            // origins. Each one becomes one ExpandingWildDto.
            NreUpgradeWinInfo[] changeIcons = featureContext.GetCurrentFeaturesTriggers()
                .ByTrigger("ICON_REPLACEMENT")
                .ToArrayOrSelf()
                .GetChangeIconValues()
                .Where(info => info.fromIcon == _expandingWildIconId)
                .ToArrayOrSelf();

            // Every replacement in the response that produced the expanded wild id, regardless of
            // which reel it is on.
            var expandedInfos = ExpandingWildUtil.GetExpandedInfos(featureContext.CurrentResponse,
                _expandedWildIconId);

            int[] positions = expandedInfos.Select(z => z.position).ToArrayOrSelf();

            // Response icons at the expanded positions. These are filtered per reel inside the
            // loop below.
            List<ReelLinePositionIconInfo> iconPositions = featureContext.CurrentResponse.Icons.ByPositions(positions)
                .ToList();

            List<ExpandingWildDto> expandingWildDtos = new List<ExpandingWildDto>();

            foreach (NreUpgradeWinInfo changeIcon in changeIcons)
            {
                // First() throws if the response has no icon at the replacement's position.
                ReelLinePositionIconInfo iconPosition = featureContext.CurrentResponse.Icons.ByPositions(changeIcon.position).First();

                //only for icon sprite
                ReelLinePositionIconInfo expandingIcon = new ReelLinePositionIconInfo(iconPosition.ReelIndex,
                    iconPosition.LineIndex,
                    iconPosition.Position,
                    changeIcon.fromIcon);

                List<ReelLinePositionIconInfo> expandedReelIcons = iconPositions
                    .ByGameFields(expandingIcon.GameFieldIndex)
                    .ByReels(expandingIcon.ReelIndex)
                    .ByIconIds(_expandedWildIconId).ToList();

                Dictionary<ReelLinePositionIconInfo, ReelLinePositionIconInfo> replacedIconFromTo = new Dictionary<ReelLinePositionIconInfo, ReelLinePositionIconInfo>();

                foreach (var replaceIcon in expandedReelIcons)
                {
                    // Finds the replacement record for this cell, so its pre-replacement icon id
                    // can be read.
                    NreUpgradeWinInfo newWinIcon = expandedInfos.First(z => z.position == replaceIcon.Position);

                    //for get only drawID
                    ReelLinePositionIconInfo toExpandedIcon = new ReelLinePositionIconInfo(replaceIcon.ReelIndex,
                        replaceIcon.LineIndex,
                        replaceIcon.Position, newWinIcon.fromIcon);
                    
                    // Indexer assignment, so a repeated key overwrites the earlier entry instead
                    // of throwing.
                    replacedIconFromTo[toExpandedIcon] = replaceIcon;
                }

                ExpandingWildDto expandingWildDto = new ExpandingWildDto(expandingIcon, replacedIconFromTo);

                expandingWildDtos.Add(expandingWildDto);
            }

            return new ExpandingWildModelDto(expandingWildDtos);
        }
    }
}
