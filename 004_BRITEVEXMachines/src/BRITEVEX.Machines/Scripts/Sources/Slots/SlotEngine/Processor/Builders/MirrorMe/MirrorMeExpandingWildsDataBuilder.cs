/*
 * Art builder that turns the icon replacements of a spin into expanding-wild descriptions.
 * Replacements whose target is the Multiplicator9x icon are grouped by reel. Each group becomes an
 * ExpandingWildInfo holding the wild, the covered icons, their count and a direction. The results
 * go out as JSON objects under expandingWilds.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconReplacement.ReplaceIconInfoProviders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;
using JsonParser.Contract;
using JsonParser.Implementation;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders.MirrorMe
{
    public class MirrorMeExpandingWildsDataBuilder : IArtBuilder
    {
        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            var iconReplacementInfoProvider = new FeatureTriggerReplaceIconInfoProvider();

            // One entry per reel; a reel with no qualifying replacement adds nothing, and an empty
            // array is sent when none qualify.
            var expandingWildInfos = iconReplacementInfoProvider.CollectIconReplacementInfos(response)
                                                                .Where(icon => icon.ToIcon == (int)StandardIcon.Multiplicator9x)
                                                                .GroupBy(icon => icon.ReelIndex, (key, group) => new ExpandingWildInfo(group))
                                                                .Select(JsonObject.FromObject)
                                                                .ToArray();

            return new Message(
                               new Dictionary<string, object>
                               {
                                   {"expandingWilds", expandingWildInfos },
                               });
        }

        public void OnInitialize(StartGameResponseEx startGameResponse) { }
    }


    /// <summary>
    /// Description of one reel's expansion, built from that reel's replacement entries.
    /// </summary>
    public class ExpandingWildInfo
    {
        public readonly IIconLocation WildIcon;
        public readonly string Direction;
        public readonly int Size;
        public readonly IIconLocation[] ReplacedIcons;

        
        public ExpandingWildInfo(IEnumerable<ReplaceIconInfo> replaceIconInfos)
        {
            // The wild is the first entry replacing a Wild icon; First throws
            // InvalidOperationException if a group has none.
            WildIcon = replaceIconInfos.First(i => i.FromIcon == (int)StandardIcon.Wild);
            // ReplacedIcons includes the wild's own entry, so Size counts it too: a wild covering
            // itself and two icons gives 3.
            ReplacedIcons = replaceIconInfos.ToArray();
            Size = replaceIconInfos.Count();
            Direction = ReplacedIcons.Any(icon => icon.LineIndex > WildIcon.LineIndex) ? "down" : "up";
        }
    }
}
