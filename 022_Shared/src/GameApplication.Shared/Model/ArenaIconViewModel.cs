/*
 * Base view model for an arena icon, holding its required space and a visibility flag.
 */
namespace BRITEVEX.Games.API.Model
{
	public abstract class ArenaIconViewModel
	{
		public readonly int RequiredSpace;

		public bool IsVisible = true;

		protected ArenaIconViewModel(int requiredSpace = 1)
		{
			RequiredSpace = requiredSpace;
		}
	}
}
