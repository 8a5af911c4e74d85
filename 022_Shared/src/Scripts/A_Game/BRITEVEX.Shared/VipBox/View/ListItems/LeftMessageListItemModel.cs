/*
 * Adds no fields; its type alone makes the list's view binding pick LeftMessageListItem.
 */
namespace BRITEVEX.Shared.VipBox.View.ListItems
{
    public class LeftMessageListItemModel : MessageListItemModel
    {}
}
