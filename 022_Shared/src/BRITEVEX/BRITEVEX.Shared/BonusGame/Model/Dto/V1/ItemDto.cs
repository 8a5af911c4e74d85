/*
 * One V1 bonus game item: a type string, a numeric id and free-form info.
 */
namespace BonusGame.Api.Model.Dto.V1
{
	public class ItemDto
	{
		public string itemType;
		public int itemId;
		public object info;
	}
}
