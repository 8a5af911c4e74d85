namespace Evtero.Components
{
	/// <summary>
	/// What happens to a component when it is removed from its collection.
	/// </summary>
	public enum ComponentRemoveMode
	{
		None,
		Deinitialize,
		Dispose,
		// Removed as it stands (neither deinitialized nor disposed): the caller takes it over, as SpinnerSplash.Hide does.
		TakeOwnership,

		// The names callers give the same three outcomes.
		// Removed as it stands: the caller keeps it (to add it elsewhere, or with its state and actions as they are).
		JustRemove = None,
		RemoveOnly = None,
		DontDispose = None,
		NoDispose = None,
		// AnticipatorActionSource takes its background anticipators object from the old holder to add it under the new one.
		DoNotDisposeMode = None,
		RemoveWithState = None,
		// Taken out to be used again (an item view's cached items, a node moved under another parent).
		Remove = None,
		DontDetachActions = None,
		// Only the link to the parent is broken (every removal does that); SnapshotBackSceneObject moves the view elsewhere.
		BreakLinks = None,
		// Only taken from its parent: BaseSoundAnticipatorStopReelPresenter moves each sound under the anticipators and disposes it itself.
		Parent = None,
		// Moved under a new parent as it stands (ReferenceAnticipatorsActivator and Mojo's wrap each anticipator so).
		ChildOnly = None,
		// value chosen: no file of the first commit gives it. WildSeasons takes the sunshine out of its placeholder only.
		DetachParent = None,
		DoNotHandleComponentEvents = None,
		// The Shiny Wand apply screen swaps the set's logo and background, which its images provider keeps: taken out as they stand.
		DontModifyParent = None,
		// What RemoveChild does unless told otherwise.
		Default = Deinitialize,
		// Taken out at once (no removal animation), as RemoveChild does unless told otherwise.
		Quick = Deinitialize,
		// After a removal animation where the component has one; none does here, so as Default (LoginController hides the splash so).
		DelayedIfPossible = Default,
		// Disposed with everything under it (a container disposes its children).
		Disposable = Dispose,
		JustDispose = Dispose,
		DisposeComponent = Dispose,
		RemoveAndDispose = Dispose,
		TryToDispose = Dispose,
		// DisposeResourceAction unloads a resource instance so.
		Delete = Dispose,
		Destroy = Dispose,
		KillOnRemove = Dispose,
		// FriendScoreboardController takes its scoreboard panel out for good when it stops.
		Kill = Dispose,
		Full = Dispose,
		Recursive = Dispose,
		DisposeGraph = Dispose,
		ContentUnloadAndDispose = Dispose,
		// A feature's loaded scene taken out of its container once its resource is released (FeatureResourceMonitorBase).
		DisposeAndFree = Dispose,
		// FaceliftSkipBottomPanelComponent takes its panel out of the bottom panel scene for good when hidden.
		DETACH_AND_DISPOSE = Dispose,
		DisposeObject = Dispose,

		// value chosen: no file of the first commit gives it (each as its callers use it).
		// Moved under a new parent as it stands (GiantWolf's particle and render target, JadeEmpress' wrapped feature object).
		KeepChildren = None,
		// MermaidMoney's wild receivers and icons, moved under the animation holder as they stand.
		Soft = None,
		SmoothWhenCan = None,
		// DogShow's popups, taken out and then disposed by their component itself.
		RemoveWithoutDispose = None,
		// River Boat's wild animation, moved under the wheel holder as it stands.
		SkipDispose = None,
		FLAGS = None,
		// Taken out at once, as Quick.
		Immediate = Quick,
		// After a removal animation where the component has one, as DelayedIfPossible.
		Animate = DelayedIfPossible,
		// Taken out as RemoveChild/RemoveAllChildren do unless told otherwise (the caller disposes the popup itself after).
		FromAll = Default,
		KeepDrawOrder = Default,
		AddToUnloadTitlesQueue = Default,
		// BigVideoSceneObject takes its video out of the placeholder so between plays, and sets its decoder again after.
		All = Default,
		// The nodes a custom image replaces, let go with the image data they hold (ViewCustomizationExtensions.AddCustomImage).
		ReleaseDataContext = Dispose,
		// ArenaController: the snapshot view taken out of its parent only (it is added elsewhere), and the fades taken
		// out with everything under them.
		ParentOnly = None,
		// value chosen: no file of the first commit gives it. FaceliftArenaPanel moves its icon container and takes its games table out as they stand.
		KeepController = None,
		// value chosen: no file of the first commit gives it. LeftPanelController takes a panel's content out of its placeholder as it stands.
		DontAttach = None,
		// AceGameView moves its prize sprites between the reel holders: taken out as they stand, to go in again.
		KeepComponentState = None,
		WithAllChildren = Dispose,
		// The nodes a custom image replaces, disposed with everything under them (SagaIconView's dynamic icon, as ReleaseDataContext).
		RemoveAll = Dispose,
		// Disposed at once: FaceliftMachineBottomPanel lets its placed external content go so.
		DisposeImmediately = Dispose,
		// SlotoClubArenaController clears its page container before the next page goes in: the old pages are disposed.
		ClearAll = Dispose,
		// AceBigCardTooltip lets the previous card's content go (its video units with it) before showing the next.
		DisposeGameUnits = Dispose,
		// CollectGiftCoinsBonusController takes its coins animation off the canvas for good once it has played (the
		// controller's own wait before is the timeout): disposed.
		DestroyWithTimeout = Dispose,
		// value chosen: no file of the first commit gives it. ProgressiveLockerComponent takes its locker out of the feature holder
		// as it stands over free spins (it adds it back after, and disposes it itself).
		Keep = None,
		// value chosen: no file of the first commit gives it. InGameNotificationController takes a shown notification's
		// view off its canvas as it stands (while the controller is alive; otherwise it disposes the view itself).
		Detach = None,
		// LottoBonusPremiumController takes its fade off the canvas for good: disposed.
		KillComponent = Dispose
	}
}
