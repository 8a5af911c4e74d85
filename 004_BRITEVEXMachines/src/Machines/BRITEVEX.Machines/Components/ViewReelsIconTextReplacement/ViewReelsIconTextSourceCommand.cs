/*
 * Builds icon-text entries for each icon matching one id. The text is the first prize-pool value
 * from jackpot progressive-feature triggers on that icon's position, formatted as a dollar amount.
 * A second entry, with the same text, targets the replacement icon id at the same reel, line and
 * position.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon;
using BRITEVEX.Machines.Slots.Games.Common.CommonMethods;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Components.ViewReelsIconTextReplacement
{
    public class ViewReelsIconTextSourceCommand : ICommandWithResult<IReadOnlyList<IconTextDto>>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;
        /// <summary>
        /// Dollar template whose placeholder receives the range-formatted value.
        /// </summary>
        private readonly string _formatTemplate;
        private readonly RangeFormatContainer _rangeFormatContainer;
        private readonly NreFeaturesTrigger[] _featuresTrigger;
        private readonly int _iconId;
        private readonly int _replaceIconId;

        /// <summary>
        /// Null until Execute runs; each call replaces it with a fresh list.
        /// </summary>
        private IReadOnlyList<IconTextDto> _result;

        public ViewReelsIconTextSourceCommand(IReadOnlyList<ReelLinePositionIconInfo> icons, NreFeaturesTrigger[] featuresTrigger, int iconId, int replaceIconId)
        {
            _icons = icons;
            _featuresTrigger = featuresTrigger;
            _formatTemplate = CommonConstants.DollarAmountTemplate;
            _rangeFormatContainer = new DoubleRangeFormatContainer();
            _iconId = iconId;
            _replaceIconId = replaceIconId;
        }
        
        public void Execute()
        {
            List<IconTextDto> result = new List<IconTextDto>();
            
            foreach (var icon in _icons)
            {
                // Icons with any other id produce no entries.
                if (icon.IconId == _iconId)
                {
                    // Filters triggers down to progressive jackpot features triggered by an icon
                    // at this position. If no trigger matches, FirstOrDefault yields the default
                    // value, which is still formatted.
                    var value = _featuresTrigger.ByTargetType("PROGRESSIVE_FEATURE").ByWinType(FeaturesType.JACKPOT).ByTrigger("ICON", icon.Position).GetPrizePoolValues().FirstOrDefault();
                    var formattedResult = string.Format(_formatTemplate, _rangeFormatContainer.Format(value));
                    
                    result.Add(new IconTextDto(icon, formattedResult));
                    
                    // Copies the reel, line and position but swaps in the replacement id, so one
                    // text reaches both icon kinds.
                    var oldTextIcon = new ReelLinePositionIconInfo(icon.ReelIndex, icon.LineIndex, icon.Position, _replaceIconId, 0);
                    
                    result.Add(new IconTextDto(oldTextIcon, formattedResult));
                }   
            }
            
            _result = result;
        }

        public IReadOnlyList<IconTextDto> Result => _result;
    }
}
