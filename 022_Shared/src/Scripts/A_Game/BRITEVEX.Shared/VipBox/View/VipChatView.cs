/*
 * A popup for the VIP support chat that acts as the chat view, manager area and send area at once;
 * it returns itself for two of those roles and a MessagesListView for the list. The constructor
 * attaches the web photo and calls InitSubViews, which wires the list, the character-limit hint,
 * input and send handlers. OnInitialize records the default Y positions, and OnDeinitialize
 * detaches the handlers. The soft keyboard moves the whole scene, and input growth moves the type
 * panel, each relative to those stored positions.
 */
namespace BRITEVEX.Shared.VipBox.View
{
	using System;
	using SYDENOR.Common.Network;
	using SYDENOR.Common.UI.Controls.V3;
	using SYDENOR.Common.View;
	using Evtero;
	using Evtero.Content;
	using Evtero.Containers;
	using Evtero.Ext;
	using Evtero.Glyph;
	using Evtero.Layouts;
	using Evtero.Platform;
	using Evtero.Scene.V3;
	using Evtero.Scene.V3.Widgets;
	using Evtero.Scene.V3.Layout;
	using SYDENOR.Common.UI;
	using SYDENOR.Common.Utils;
	using BRITEVEX.DynamicFont.API;
	using VipChat.View.Api;
	using XLog;

	[SceneResource("Chat/VIPBox/sceneVIPBoxChat@.object")]
	public class VipChatView : PopupV3<Unit>, IVipChatView, IVipChatManagerArea, IVipChatSendMessageArea
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("VipChatView");

		private readonly UIFactory _uiFactory;
		private readonly WebImageNode _imageObject;
		private MaximumCharactersLimitBlobView _maxCharsBlobView;
		/// <summary>
		/// The input's alpha, captured in InitSubViews and restored once the text drops below the
		/// limit.
		/// </summary>
		private byte _defaultTtextAlpha;
		private float _defaultPositionY;
		private float _defaultTypePanelPositionY;
		/// <summary>
		/// Stays zero until OnTextViewChanged first runs with the keyboard closed; it then holds
		/// the input's first measured height as the baseline for growth.
		/// </summary>
		private float _defaultTypePanelHeight;
		private const int MaxCharactersLimit = 2000;
		private const int MaxCharactersStateAlpha = 50;

		public WidgetNode _chatArea;
		public ContainerNode _scrollBarVertical;
		public ContainerNode _accountPanel;
		public LinearLayoutGroupNode _typePanel;
		public ButtonNode _sendBtn;
		public ButtonNode _closeBtn;
		public SpriteNode _scrollBarBg;
		public ContainerNode _scrollBarContainer;
		public MultilineBitmapTextNode _messageStatus;
		public BitmapTextNode _txt_vip_account_manager;
		public BitmapTextNode _nameSupport;
		public ContainerNode _photoPlaceHolder;
		public SpriteLayoutElementNode _typeInputBG;
		public TextBlockEditorNode _typeInput;
		public BitmapTextNode _txt_send_btn;
		public NinePatchScrollBarNode _scrollBar;
		public MultilineBitmapTextNode _editText;
		public SpriteNode _pipe;

		/// <summary>
		/// Both area properties return this view, so callers get the same object under different
		/// interfaces.
		/// </summary>
		public IVipChatManagerArea ManagerArea
		{
			get { return this; }
		}

		public IVipChatMessagesList MessagesList { get; private set; }

		public IVipChatSendMessageArea SendMessageArea
		{
			get { return this; }
		}

		/// <summary>
		/// A no-op default lets OnMessageSending invoke the event without a null check.
		/// </summary>
		public event System.Action<string> SendMessage = (a) => { };

		public VipChatView(ContainerNode node, UIFactory uiFactory, IHierarchicContentManager contentManager,
			WebImageLoader webImageLoader, IDynamicFontBuilder fontBuilder)
			: base(node, contentManager)
		{
			_uiFactory = uiFactory;
			_imageObject = new WebImageNode(Game, webImageLoader, false);
			//! VIP Box slowly appears and VIP Manager appears and then image
			_imageObject.RenderStates.BlendState = Game.RenderSupport.BlendStatesManager.AlphaBlend;
			// _photoPlaceHolder must already be found by InitializeComponents at this point, or
			// this call fails.
			_photoPlaceHolder.AddChild(_imageObject);
			InitSubViews();

			fontBuilder.BuildMany(new AbstractTextRendererNode[] {_nameSupport, _messageStatus}, DynamicFontType.NotoSansRegular);
		}

		#region Initialize

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// OnKeyboardHeightChanged and OnMessageSending restore positions from these stored
			// values.
			_defaultPositionY = _sceneObject.TransformModel.PositionY;
			_defaultTypePanelPositionY = _typePanel.TransformModel.PositionY;

			// InitSubViews already subscribed this handler, so removing it first keeps it from
			// running twice per keyboard change.
			Game.Platform.SoftInput.KeyboardHeightChanged -= OnKeyboardHeightChanged;
			Game.Platform.SoftInput.KeyboardHeightChanged += OnKeyboardHeightChanged;
		}

		private void OnKeyboardHeightChanged(int height)
		{
			// Only the sign of height matters. When it is positive, the scene moves by the panel's
			// Y (default 100, panel 600 gives -500); when it is zero, the scene returns to its
			// default.
			var newPositionY = height > 0 ? _defaultPositionY - _typePanel.TransformModel.PositionY : _defaultPositionY;
			_sceneObject.TransformModel.PositionY = newPositionY;
		}

		protected override void OnDeinitialize()
		{
			base.OnDeinitialize();

			// Detaches the keyboard, text, glyph and send handlers subscribed in OnInitialize and
			// InitSubViews.
			Game.Platform.SoftInput.KeyboardHeightChanged -= OnKeyboardHeightChanged;
			_typeInput.EditableText.TextChanged -= OnInputTextChanged;
			_typeInput.View.TextBlockRenderer.GlyphBlockProvider.Changed -= OnTextViewChanged;
			_sendBtn.Clicked -= OnMessageSending;
		}

		private void InitSubViews()
		{
			// Close Button
			HandleCloseButton(_closeBtn);

			// Messages list
			MessagesList = new MessagesListView(_chatArea, _scrollBar, _uiFactory);

			// Maximum characters limit popup
			_maxCharsBlobView = _uiFactory.CreateAndInitialize<MaximumCharactersLimitBlobView>();
			_maxCharsBlobView.Visible = false;
			// The hint is added to the type panel so it moves with it, and the maximum DrawOrder
			// keeps it above the panel's other children.
			_maxCharsBlobView.DrawOrder = int.MaxValue;
			_typePanel.AddChild(_maxCharsBlobView);

			// Send messages
			_sendBtn.Clicked += OnMessageSending;

			// Maximum characters limit input valitation
			_defaultTtextAlpha = _typeInput.TransformModel.ColorA;
			// With MaxLength equal to the limit, text that reaches it triggers the hint in
			// OnInputTextChanged.
			_typeInput.EditableText.MaxLength = MaxCharactersLimit;
			_typeInput.EditableText.TextChanged += OnInputTextChanged;

			// Text input area grow/shrink changed processing
			_typeInput.View.TextBlockRenderer.GlyphBlockProvider.Changed += OnTextViewChanged;
			Game.Platform.SoftInput.KeyboardHeightChanged += OnKeyboardHeightChanged;
		}

		private void OnInputTextChanged(string text)
		{
			if (text.Length >= MaxCharactersLimit)
			{
				// This centers the hint over the input background: X = bgX + (bgWidth * scaleX -
				// hintWidth) / 2. With bgX 20, width 300, scale 1 and hint 200, X = 20 + 50 = 70;
				// Y is worked out the same way.
				var positionX = _typeInputBG.LayoutElement.TransformModel.PositionX +
				                (_typeInputBG.LayoutElement.Size.Width * _typeInputBG.TransformModel.ScaleX -
				                 _maxCharsBlobView.BoundingRect.Width) * 0.5f;
				var positionY = _typeInputBG.LayoutElement.TransformModel.PositionY +
				                (_typeInputBG.LayoutElement.Size.Height * _typeInputBG.TransformModel.ScaleY -
				                 _maxCharsBlobView.BoundingRect.Height) * 0.5f;
				_maxCharsBlobView.TransformModel.PositionX = positionX;
				_maxCharsBlobView.TransformModel.PositionY = positionY;
				_maxCharsBlobView.Visible = true;
				// Dims the input to alpha 50 while the limit is reached.
				_typeInput.TransformModel.ColorA = MaxCharactersStateAlpha;
			}
			else
			{
				_maxCharsBlobView.Visible = false;
				_typeInput.TransformModel.ColorA = _defaultTtextAlpha;
			}
		}

		private void OnTextViewChanged()
		{
			if (Game.Platform.SoftInput.IsOpened)
			{
				//! If we are typing, we don't need panel shifting different from input text grow/shrink
				return;
			}

			// The first height measured becomes the baseline. If the text later grows from 40 to
			// 100, the shift is 60 and the panel sits at its default Y minus 60.
			if (_defaultTypePanelHeight <= 0)
			{
				_defaultTypePanelHeight = _typeInput.View.TextBlockRenderer.FormatBounds.Height;
			}

			var shift = _typeInput.View.TextBlockRenderer.FormatBounds.Height - _defaultTypePanelHeight;
			_typePanel.TransformModel.PositionY = _defaultTypePanelPositionY - shift;
		}

		private void OnMessageSending()
		{
			// Text that is empty or only whitespace is not sent. Other text is sent as typed and
			// then cleared.
			if (!string.IsNullOrWhiteSpace(_typeInput.EditableText.Text))
			{
				SendMessage(_typeInput.EditableText.Text);
				_typeInput.EditableText.Text = string.Empty;
			}

			// If the keyboard is open, hiding it lets the keyboard handler restore the scene.
			// Otherwise the panel goes back to its stored Y, undoing any growth shift.
			if (Game.Platform.SoftInput.IsOpened)
			{
				Game.Platform.SoftInput.Hide();
			}
			else
			{
				_typePanel.TransformModel.PositionY = _defaultTypePanelPositionY;
			}
		}

		#region Sounds

		/// <summary>
		/// Each of these methods posts a fixed event name to the matching button's state machine.
		/// </summary>
		public void SendBtn_NoSoundHover()
		{
			_sendBtn.PostStateMachineEvent("noSoundHover");
		}

		public void SendBtn_YesSoundHover()
		{
			_sendBtn.PostStateMachineEvent("yesSoundHover");
		}

		public void SendBtn_Up()
		{
			_sendBtn.PostStateMachineEvent("up");
		}

		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		#endregion

		#endregion

		#region Properties

		public void SetOnline(bool online)
		{
			// Not defined for now
		}

		public void SetName(string name)
		{
			_nameSupport.TextLineRenderer.Text = name;
		}

		public void SetPhoto(string path)
		{
			// Setting Url hands loading and display of the photo to the WebImageNode.
			_imageObject.Url = path;
		}

		public void SetStatus(string status)
		{
			_messageStatus.TextBlockRenderer.Text = status;
		}

		#endregion

		protected override void InitializeComponents()
		{
			// Parents are looked up before the nodes searched inside them, such as
			// ScrollBarVertical before scrollBarBg and TypeInput before editText, so each lookup
			// has a non-null container.
			_chatArea = _sceneObject.FindById<WidgetNode>("ChatArea");
			_scrollBarVertical = _sceneObject.FindById<ContainerNode>("ScrollBarVertical");
			_accountPanel = _sceneObject.FindById<ContainerNode>("AccountPanel");
			_typePanel = _sceneObject.FindById<LinearLayoutGroupNode>("TypePanel");
			_sendBtn = _sceneObject.FindById<ButtonNode>("SendBtn");
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_scrollBarBg = _scrollBarVertical.FindById<SpriteNode>("scrollBarBg");
			_scrollBarContainer = _scrollBarVertical.FindById<ContainerNode>("ScrollBarContainer");
			_messageStatus = _accountPanel.FindById<MultilineBitmapTextNode>("MessageStatus");
			_txt_vip_account_manager = _accountPanel.FindById<BitmapTextNode>("txt_vip_account_manager");
			_nameSupport = _accountPanel.FindById<BitmapTextNode>("NameSupport");
			_photoPlaceHolder = _accountPanel.FindById<ContainerNode>("PhotoPlaceHolder");
			_typeInputBG = _typePanel.FindById<SpriteLayoutElementNode>("TypeInputBG");
			_typeInput = _typePanel.FindById<TextBlockEditorNode>("TypeInput");
			_txt_send_btn = _sendBtn.FindById<BitmapTextNode>("txt_send_btn");
			_scrollBar = _scrollBarContainer.FindById<NinePatchScrollBarNode>("ScrollBar");
			_editText = _typeInput.FindById<MultilineBitmapTextNode>("editText");
			_pipe = _typeInput.FindById<SpriteNode>("pipe");
			base.InitializeComponents();
		}
	}
}
