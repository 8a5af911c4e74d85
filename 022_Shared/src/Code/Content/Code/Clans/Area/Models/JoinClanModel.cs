/*
 * Holds the result of a join-clan response.
 */
namespace BRITEVEX.Clans.API.Model
{
	public class JoinClanModel
	{
		public readonly ClanResponseResult Result;

		public JoinClanModel(ClanResponseResult responseResult)
		{
			Result = responseResult;
		}
	}
}
