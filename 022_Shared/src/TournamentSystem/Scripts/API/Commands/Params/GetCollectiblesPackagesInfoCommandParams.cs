/*
 * Input for the packages info command: the ids to look up.
 */
namespace BRITEVEX.SlotoCards.API.Commands.Params
{
	public class GetCollectiblesPackagesInfoCommandParams
	{
		public string[] PackageIds;
	}
}
