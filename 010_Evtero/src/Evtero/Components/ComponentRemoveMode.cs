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
		TakeOwnership
	}
}
