/*
 * Builds a chat bubble list item with a not-delivered mark under the bubble. InitializeComponents
 * looks up the bubble, background, text and mark nodes by id. The constructor applies the font and
 * default markup to the text node and exposes the root scene object as the only view. SetData
 * writes the text, reads the bubble's preferred height from its layout group, and sizes the row to
 * hold both the bubble and the mark.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Layouts.Elements;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using SYDENOR.Common.UI;
using BRITEVEX.DynamicFont.API;

namespace BRITEVEX.Shared.VipBox.View.ListItems
{
	// scene path and node names chosen: no scene of the sources gives them
	[SceneResource("Chat/VIPBox/sceneVIPBoxChatBlobNotDeliveredItem.object")]
	public class MessageNotDeliveredListItem : MessageListItem
	{
		public MessageNotDeliveredListItem(AbstractNode node, IDynamicFontBuilder fontBuilder)
			: base(node)
		{
			// _outPutTxt is dereferenced here, so it must already have been assigned by
			// InitializeComponents before this body runs.
			fontBuilder.Build(_outPutTxt, DynamicFontType.NotoSansRegular);
			Views = new List<GameComponent>() {_sceneObject};
			_outPutTxt.TextBlockRenderer.MarkupCreator = Evtero.Glyph.MarkUpCollection.DefaultMarkup[0];
		}

		public LinearLayoutGroupNode _blobUser;

		public SpriteLayoutElementNode _blobBg;

		public MultilineBitmapTextNode _outPutTxt;

		public ContainerNode _notDelivered;

		public override void SetData(MessageListItemModel model, int tag)
		{
			// The text is set before the layout is queried, so the preferred height is read after
			// the text has changed.
			SetMessage(model.Text);
			ElementInfo elementInfo;
			_blobUser.AbstractLayoutGroup.GetElementInfo(out elementInfo);
			var blobHeight = (int) elementInfo.Height.PrefferedSize;
			// The mark's height is its bounding height times its vertical scale, for example 20 at
			// ScaleY 1.5 gives 30. When the NotDelivered node is absent the height is 0.
			var markHeight = _notDelivered != null
				? (int) (_notDelivered.BoundingRect.Height * _notDelivered.TransformModel.ScaleY)
				: 0;
			// For example, a bubble height of 120 and a mark height of 30 give a row of RowWidth
			// by 150.
			ItemSize = new Size(model.RowWidth, blobHeight + markHeight);
			_blobUser.BoundingRect = new Rectangle(0, 0, model.RowWidth, blobHeight);
			if (_notDelivered != null)
			{
				// Putting the mark's top at the bubble height places it directly under the bubble.
				_notDelivered.TransformModel.PositionY = blobHeight;
			}
		}

		protected override void SetMessage(string text)
		{
			_outPutTxt.ChangeText(text);
		}

		protected override void InitializeComponents()
		{
			_blobUser = _sceneObject.FindById<LinearLayoutGroupNode>("BlobUser");
			_blobBg = _blobUser.FindById<SpriteLayoutElementNode>("BlobBg");
			_outPutTxt = _blobUser.FindById<MultilineBitmapTextNode>("OutPutTxt");
			_notDelivered = _sceneObject.FindById<ContainerNode>("NotDelivered");
			// The base hook runs after the lookups, so the fields are already set when it runs.
			base.InitializeComponents();
		}
	}
}
