/*
 * String constants for small-card states, badge states and animation modes. The values are
 * case-sensitive plain strings, so "disabled" and "up" stay lowercase while most other values are
 * PascalCase. Renaming a constant leaves its string intact, but changing a value changes the
 * string that every user of that constant passes.
 */
namespace BRITEVEX.Shared.Collectibles.UI.Card
{
    public static class SmallCardsStates
    {
        public const string ShowGetItPanel = "ShowGetItPanel";
        public const string ShowAceLogo = "ShowAceLogo";
        public const string ShowAce = "ShowAce";
        /// <summary>
        /// The value is "Default", not the constant's name.
        /// </summary>
        public const string ShowDefault = "Default";
        /// <summary>
        /// The value "ShowAnimation" drops the Ace part of the constant's name.
        /// </summary>
        public const string ShowAceAnimation = "ShowAnimation";
        public const string HidePanel = "HidePanel";
        public const string Hide = "Hide";
        public const string ShowHideSmallStarDis = "ShowHideSmallStarDis";
        public const string ShowFrameDis = "ShowFrameDis";
        public const string ShowAskPanel = "ShowAskPanel";
        public const string ShowHideSmallStar = "ShowHideSmallStar";
        public const string ShowUntradableBackground = "ShowUntradableBackground";
        public const string ShowBackground = "ShowBackground";
        public const string ShowAceBackground = "ShowAceBackground";
        /// <summary>
        /// Lowercase, unlike the PascalCase values above.
        /// </summary>
        public const string Disabled = "disabled";
        public const string Up = "up";
        /// <summary>
        /// The gold bonus badge shares the values "hide" and "show" with the bingo badge constants
        /// below, so the two pairs are equal as strings.
        /// </summary>
        public const string HideGoldBonusBadge = "hide";
        public const string ShowGoldBonusBadge = "show";

        public const string HideBingoBadge = "hide";
        public const string ShowBingoBadge = "show";
        /// <summary>
        /// A third bingo badge value, "showNew", which has no gold bonus badge counterpart.
        /// </summary>
        public const string ShowNewBingoBadge = "showNew";

        public const string ShowSmallCardCycleAnimation = "ShowSmallCardCycleAnimation";
        public const string ShowSmallCardStatic = "ShowSmallCardStatic";
    }
}
