namespace Evtero.Components
{
	public enum ComponentRemoveMode
	{
		None,
		Deinitialize,
		Dispose,
		TakeOwnership,

		JustRemove = None,
		RemoveOnly = None,
		DontDispose = None,
		NoDispose = None,
		DoNotDisposeMode = None,
		RemoveWithState = None,
		Remove = None,
		DontDetachActions = None,
		BreakLinks = None,
		Parent = None,
		ChildOnly = None,
		// value chosen: no file of the sources gives it
		DetachParent = None,
		DoNotHandleComponentEvents = None,
		DontModifyParent = None,
		Default = Deinitialize,
		Quick = Deinitialize,
		DelayedIfPossible = Default,
		Disposable = Dispose,
		JustDispose = Dispose,
		DisposeComponent = Dispose,
		RemoveAndDispose = Dispose,
		TryToDispose = Dispose,
		Delete = Dispose,
		Destroy = Dispose,
		KillOnRemove = Dispose,
		Kill = Dispose,
		Full = Dispose,
		Recursive = Dispose,
		DisposeGraph = Dispose,
		ContentUnloadAndDispose = Dispose,
		DisposeAndFree = Dispose,
		DETACH_AND_DISPOSE = Dispose,
		DisposeObject = Dispose,

		// value chosen: no file of the sources gives it
		KeepChildren = None,
		Soft = None,
		SmoothWhenCan = None,
		RemoveWithoutDispose = None,
		SkipDispose = None,
		FLAGS = None,
		Immediate = Quick,
		Animate = DelayedIfPossible,
		FromAll = Default,
		KeepDrawOrder = Default,
		AddToUnloadTitlesQueue = Default,
		All = Default,
		ReleaseDataContext = Dispose,
		ParentOnly = None,
		// value chosen: no file of the sources gives it
		KeepController = None,
		// value chosen: no file of the sources gives it
		DontAttach = None,
		KeepComponentState = None,
		WithAllChildren = Dispose,
		RemoveAll = Dispose,
		DisposeImmediately = Dispose,
		ClearAll = Dispose,
		DisposeGameUnits = Dispose,
		DestroyWithTimeout = Dispose,
		// value chosen: no file of the sources gives it
		Keep = None,
		// value chosen: no file of the sources gives it
		Detach = None,
		KillComponent = Dispose
	}
}
