/*
 * Declares data injection into a view. TData is contravariant (in), so an
 * ITutorialWithData<object> can be used where an ITutorialWithData<string> is expected.
 */
namespace BRITEVEX.Tutorial.Api.Handler.View
{
	public interface ITutorialWithData<in TData>
	{
		void SetData(TData data);
	}
}
