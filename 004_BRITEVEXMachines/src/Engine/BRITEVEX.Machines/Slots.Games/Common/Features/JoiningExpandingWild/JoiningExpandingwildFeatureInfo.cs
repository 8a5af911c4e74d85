/*
 * Extends the expanding icon info with the wild id to place, the stack height and the game field.
 * The data builder sets Height to the position count, and the action source builds scene node
 * names from Height, the trigger reel and the game field.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ExpandingIcon;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild {
    public class JoiningExpandingWildFeatureInfo : ExpandingIconFeatureInfo {
        public readonly int ResultWildIconId;
        public readonly int Height;
        public readonly int IndexGameField;

        public JoiningExpandingWildFeatureInfo(
            ReelIconInfo triggerReelIconInfo, int[] iconsPositions, int resultWildIconId, int height, int indexGameField)
            : base(triggerReelIconInfo,
                iconsPositions) {
            ResultWildIconId = resultWildIconId;
            Height = height;
            IndexGameField = indexGameField;
        }
    }
}
