/*
 * Holds the results of a retain and a release for one resource reference, both starting at None.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions
{
	public class ResourceReferenceToken
	{
		public ResourceResult RetainResourceResult;
		public ResourceResult ReleaseResourceResult;

		public ResourceReferenceToken() {
			RetainResourceResult = ResourceResult.None;
			ReleaseResourceResult = ResourceResult.None;
		}
	}
}
