/*
 * Contract for showing a splash and hiding it with a chosen component removal mode.
 */
namespace BRITEVEX.Shared
{
	public interface ISplash
	{
		void Show();

		void Hide(ComponentRemoveMode removeMode);
	}
}
