namespace SYDENOR.Common
{
	public enum ExclusivityState
	{
		NonExclusive,
		Exclusive,
		SemiExclusive,
		// Touches outside the allowed areas are taken (like Exclusive); touches inside pass on.
		ExclusiveOutsideOnly,
		// Touches outside are taken, and a touch inside is taken too by whoever handles it (a touch hook cancels on it).
		ExclusiveEverywhere,
		// A further allowed area added to an open hook (TopPanel's piggy-bank page 2 adds its break button): as the hook's other adds.
		Second = ExclusiveOutsideOnly,
		// The lotto premium screen's hook that waits for a click anywhere (as LottoBonusFreeScreen's, Exclusive).
		Click = Exclusive,
		// Name of the buy popups' benefit tooltips: the tooltip's button keeps its input, touches outside are taken.
		ExclusiveInput = ExclusiveOutsideOnly,
		// The same benefits-tooltip hook as named by BuyBreakPiggyBankPopup (Modal) and BuyMachineUnlockPopup (SubOnly).
		Modal = ExclusiveOutsideOnly,
		SubOnly = ExclusiveOutsideOnly,
		// The machine bottom panel's name for ExclusiveOutsideOnly: only the allowed areas get touches.
		AllowedArea = ExclusiveOutsideOnly,
		// FriendsPickerPopup's friend tooltip: as the buy popups' benefit tooltips.
		Tooltip = ExclusiveOutsideOnly,
		// The mega-win share popup's name: its share button keeps its touches, touches outside are taken.
		NormalDependence = ExclusiveOutsideOnly,
		// ArenaPanel's classic-room intro tooltip: it stays until a touch, which closes it and goes no further.
		// value chosen: no file of the sources gives it
		Sticky = Exclusive,
		// GiftPopup's collect-all intro tooltip hook: only the given scene objects keep their touches, touches outside are taken.
		OnlyForScenes = ExclusiveOutsideOnly,
		// AliceMachineBottomPanel's autospin panel hook: touches outside its spin button and panel go no further.
		Forbident = ExclusiveOutsideOnly,
		// SideMenuPresenter's open side menu: its own nodes (the exceptions) keep their touches, touches outside are taken.
		WithException = ExclusiveOutsideOnly,
		// TouchOutsideAllowedAreasHandler's all-screen hook (no allowed area): every touch is taken.
		FullExclusive = ExclusiveEverywhere,
		// The QueenOfHearts map popup's hook: its excluded nodes (if any) keep their touches, touches outside are taken.
		FeaturePopup = ExclusiveOutsideOnly
	}
}
