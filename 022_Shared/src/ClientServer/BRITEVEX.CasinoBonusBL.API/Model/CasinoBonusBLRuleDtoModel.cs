/*
 * Value-type DTO carrying one public id string, which is null by default.
 */
namespace BRITEVEX.CasinoBonusBL.API.Model
{
	public struct CasinoBonusBLRuleDtoModel
	{
		public string id;
	}
}
