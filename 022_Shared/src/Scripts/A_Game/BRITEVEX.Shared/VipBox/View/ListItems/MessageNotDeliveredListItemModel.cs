namespace BRITEVEX.Shared.VipBox.View.ListItems
{
	/// <summary>A message the player sent that did not reach the VIP manager (shown on the right, marked not delivered).</summary>
	public class MessageNotDeliveredListItemModel : MessageListItemModel
	{}
}
