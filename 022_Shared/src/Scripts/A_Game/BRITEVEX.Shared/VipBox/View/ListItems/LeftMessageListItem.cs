/*
 * A left-aligned chat row loaded from the scene resource named in its attribute. It finds the
 * bubble group, background and text nodes, sets the font and markup on the text, and sizes itself
 * to the model's row width and the bubble's measured height.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Layouts.Elements;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.DynamicFont.API;

namespace BRITEVEX.Shared.VipBox.View.ListItems
{
	[SceneResource("Chat/VIPBox/sceneVIPBoxChatBlobManagerItem.object")]
	public class LeftMessageListItem : MessageListItem
	{
		public LeftMessageListItem(AbstractNode node, IDynamicFontBuilder fontBuilder)
			: base(node)
		{
			// _outPutTxt is already assigned here because the base constructor calls the
			// overridden InitializeComponents before this body runs.
			fontBuilder.Build(_outPutTxt, DynamicFontType.NotoSansRegular);
			Views = new List<GameComponent>() {_sceneObject};
			_outPutTxt.TextBlockRenderer.MarkupCreator = Evtero.Glyph.MarkUpCollection.DefaultMarkup[1];
		}

		public LinearLayoutGroupNode _blobSupport;

		public SpriteLayoutElementNode _blobBg;

		public MultilineBitmapTextNode _outPutTxt;

		public override void SetData(MessageListItemModel model, int tag)
		{
			SetMessage(model.Text);
			ElementInfo elementInfo;
			// The text is set first so that this preferred height is measured for the new message;
			// the height is truncated to int for ItemSize.
			_blobSupport.AbstractLayoutGroup.GetElementInfo(out elementInfo);
			ItemSize = new Size(model.RowWidth, (int) elementInfo.Height.PrefferedSize);
			_blobSupport.BoundingRect = new Rectangle(0, 0, model.RowWidth, ItemSize.Height);
		}

		protected override void SetMessage(string text)
		{
			_outPutTxt.ChangeText(text);
		}

		protected override void InitializeComponents()
		{
			_blobSupport = _sceneObject.FindById<LinearLayoutGroupNode>("BlobSupport");
			_blobBg = _blobSupport.FindById<SpriteLayoutElementNode>("BlobBg");
			_outPutTxt = _blobSupport.FindById<MultilineBitmapTextNode>("OutPutTxt");
			base.InitializeComponents();
		}
	}
}
