/*
 * Empty subclass of MessageListItemModel that adds no members, so it differs from its base only by
 * its type.
 */
namespace BRITEVEX.Shared.VipBox.View.ListItems
{
	public class MessageNotDeliveredListItemModel : MessageListItemModel
	{}
}
