/*
 * Holds promotion flags for the running session as plain fields, none bound to storage, so every
 * new instance starts with all flags false and no shared promotions.
 */
namespace BRITEVEX.Shared.Settings
{
	public class PromoSettings
	{
		public bool HasSeenPromoStatusInThisSession;
		public bool HasSeenPromoGiftsInThisSession;
		public bool HasSeenPromoTournamaniaInThisSession;
		public bool HasSeenPromoBonusInThisSession;
		public bool HasSeenDoubleXpTooltip;
		public bool HasSeenLottoIntroInThisSession;
		public bool HasSeenCollectAllTooltipInThisSession;
		public bool HasSeenPiggySeedInThisSession;
		public bool HasSeenPiggyMoreCoinsInThisSession;
		public bool HasSeenTrsTooltipInThisSession;
		/// <summary>
		/// Per-promotion flags from here down; callers set them, this class only holds them.
		/// </summary>
		public bool IsPromoDoubleSPShared;
		public bool IsPromoBoostShared;
		public bool IsPromoJumboGiftsShared;
		public bool IsPromoJumboCoinsShared;
		public bool IsPromoJumboSpinsShared;
		public bool IsPromoJumboCollectAllShared;
		public bool IsPromoDoubleXpShared;
		public bool IsPromoLevelUpShared;
		public bool IsPromoTurboShared;
		public bool IsPromoPiggyMoreCoinsShared;
		public bool IsPromoTwoWhiteWedgesShared;
		public bool IsPromoMysteryGiftShared;
		public bool IsPromoLottoPremiumMultiplyAllShared;
		public bool IsPropoLottoPremiumMultiplyPremiumShared;
		/// <summary>
		/// Created directly with false rather than through a provider, so no storage key is
		/// attached to it here; it is the SYDENOR.Common type, not this namespace's
		/// SettingProperty.
		/// </summary>
		public readonly SYDENOR.Common.SettingProperty<bool> HasSeenMysteryGiftIntroTooltip = new SYDENOR.Common.SettingProperty<bool>(false);
		/// <summary>
		/// Starts empty; duplicates collapse according to GamePromotion's equality.
		/// </summary>
		public readonly System.Collections.Generic.HashSet<BRITEVEX.Promotions.Model.GamePromotion> SharedPromotions = new System.Collections.Generic.HashSet<BRITEVEX.Promotions.Model.GamePromotion>();
	}
}
