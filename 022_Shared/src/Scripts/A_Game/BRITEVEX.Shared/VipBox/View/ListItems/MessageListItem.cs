using SYDENOR.Common.UI.ModelView.V3;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.VipBox.View.ListItems
{
	using Evtero;
	using Evtero.MVC;
	using SYDENOR.Common.UI.ModelView;

	public abstract class MessageListItem : BaseScrollItemNode, IDataView<MessageListItemModel>
	{
		protected MessageListItem(AbstractNode node) : base(node)
		{
			InitializeComponents();
		}

		public abstract void SetData(MessageListItemModel model, int tag);

		/// <summary>
		/// Will be called on IScrollItem.SetData
		/// </summary>
		/// <param name="text"></param>
		protected abstract void SetMessage(string text);

		protected virtual void InitializeComponents()
		{
		}
	}

	/// <summary>
	/// Used as input to IDataView.SetData
	/// </summary>
	public class MessageListItemModel
	{
		public string Id;
		public string Text;
		public int RowWidth;
	}
}
