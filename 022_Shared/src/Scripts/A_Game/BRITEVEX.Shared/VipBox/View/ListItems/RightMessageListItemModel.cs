namespace BRITEVEX.Shared.VipBox.View.ListItems
{
	/// <summary>A message the player sent (shown on the right).</summary>
	public class RightMessageListItemModel : MessageListItemModel
	{}
}
