/*
 * Keeps the chat's message rows in a dynamic list model, which a table node built inside the chat
 * area displays. Each incoming message becomes a model whose class is chosen by owner and status.
 * A throwaway row built for that model measures its height, so the scroll offset can move before
 * the model is added. Removal and update find models by Id, and an update replaces its model at
 * the same index.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.View;
using BRITEVEX.Shared.VipBox.View.ListItems;
using VipChat.Model;
using VipChat.View.Api;

namespace BRITEVEX.Shared.VipBox.View
{
	using Evtero.Scene.V3;
	using Evtero.Scene.V3.Widgets;
	using UIFactory = SYDENOR.Common.View.UIFactory;

	internal class MessagesListView : IVipChatMessagesList
	{
		private readonly ContainerNode _chatArea;
		private readonly AbstractScrollBarNode _scrollBar;
		private readonly UIFactory _uiFactory;

		// fields
		private TableNode _scrollArea;
		private readonly DynamicListModel<MessageListItemModel> _messagesModel;

		// constructors

		public MessagesListView(ContainerNode chatArea, AbstractScrollBarNode scrollBar, UIFactory uiFactory)
		{
			_uiFactory = uiFactory;
			_chatArea = chatArea;
			_scrollBar = scrollBar;
			_messagesModel = new DynamicListModel<MessageListItemModel>(new List<MessageListItemModel>());
			// This must run in the constructor because it assigns _scrollArea, which adding,
			// removing and updating all read.
			AddScroll(_messagesModel);
		}

		// events

		public event System.Action<string> LastReadMessageChanged = (a) => { };

		// methods

		public void AddMessagesToScene(IEnumerable<ChatMessage> messages)
		{
			var lastReadMsgId = string.Empty;
			foreach (var message in messages)
			{
				AddMessageToScene(message);
				if (message.Status == MessageStatus.Delivered)
				{
					lastReadMsgId = message.Id;
				}
			}

			// The event fires at most once per call, with the Id of the last Delivered message in
			// enumeration order. For example, Delivered a, Failed b, Delivered c raises it with c
			// only, and a batch with no Delivered message raises nothing.
			if (!string.IsNullOrEmpty(lastReadMsgId))
			{
				LastReadMessageChanged?.Invoke(lastReadMsgId);
			}
		}

		private void AddMessageToScene(ChatMessage message)
		{
			MessageListItem item = null;
			MessageListItemModel model = null;

			// Support messages go on the left, failed user messages get the not-delivered row, and
			// other user messages go on the right. Any other owner leaves model null, so nothing
			// is added.
			if (message.Owner == MessageOwners.Support)
			{
				model = new LeftMessageListItemModel()
				{
					Id = message.Id,
					Text = message.Text,
					RowWidth = _chatArea.BoundingRect.Width
				};
				item = _uiFactory.CreateAndInitialize<LeftMessageListItem>();
			}
			else if (message.Owner == MessageOwners.User && message.Status == MessageStatus.Failed)
			{
				model = new MessageNotDeliveredListItemModel()
				{
					Id = message.Id,
					Text = message.Text,
					RowWidth = _chatArea.BoundingRect.Width
				};
				item = _uiFactory.CreateAndInitialize<MessageNotDeliveredListItem>();
			}
			else if (message.Owner == MessageOwners.User && message.Status != MessageStatus.Failed)
			{
				model = new RightMessageListItemModel()
				{
					Id = message.Id,
					Text = message.Text,
					RowWidth = _chatArea.BoundingRect.Width
				};
				item = _uiFactory.CreateAndInitialize<RightMessageListItem>();
			}

			// This item exists only to measure the row. SetData sizes it, its height adjusts the
			// offset, and then it is disposed, while the table creates its own views through the
			// bound factories.
			if (model != null)
			{
				item.SetData(model, 0);
				CorrectScrollOffset(item.ItemSize.Height);
				_messagesModel.Add(model);
			}

			item.DisposeIfNotNull();
		}

		private void CorrectScrollOffset(int newItemHeight)
		{
			// This runs before the model is added, so ContentSize lacks the new row and its height
			// is added by hand. With content 900, row 60 and viewport 400 the offset is 560, the
			// bottom; with content 100 it is max(0, -240) = 0.
			_scrollArea.ContentOffset = new Vector2D(0, System.Math.Max(0,
				_scrollArea.ContentSize.Height + newItemHeight -
				_scrollArea.ViewportSize.Height));
		}

		private void AddScroll(Evtero.MVC.IDataModel model)
		{
			var viewFactory = new DataViewBindingEx();

			// Each model class is tied to one row class, which is why the three model subclasses
			// are kept distinct.
			viewFactory.Bind<LeftMessageListItemModel, LeftMessageListItem>();
			viewFactory.Bind<RightMessageListItemModel, RightMessageListItem>();
			viewFactory.Bind<MessageNotDeliveredListItemModel, MessageNotDeliveredListItem>();
			viewFactory.RegisterViewFactory(_uiFactory.CreateAndInitialize<LeftMessageListItem>);
			viewFactory.RegisterViewFactory(_uiFactory.CreateAndInitialize<RightMessageListItem>);
			viewFactory.RegisterViewFactory(_uiFactory.CreateAndInitialize<MessageNotDeliveredListItem>);

			viewFactory.PreCacheItem<LeftMessageListItem>(4);
			viewFactory.PreCacheItem<RightMessageListItem>(4);
			viewFactory.PreCacheItem<MessageNotDeliveredListItem>(4);

			_scrollArea = SYDENOR.Common.UI.ModelView.ModelViewUtils.CreateTableNode(_chatArea.Game, viewFactory,
				_chatArea.BoundingRect.Size());
			_scrollArea.VerticalBar = _scrollBar;
			_scrollArea.DataModel = model;

			_scrollArea.BoundingRect = _chatArea.BoundingRect;
			_scrollArea.Initialize();
			_chatArea.AddChild(_scrollArea);
		}

		public void RemoveMessage(string id)
		{
			var itemToRemove = _messagesModel.FirstOrDefault(m => m.Id == id);
			if (itemToRemove != null)
			{
				_messagesModel.Remove(itemToRemove);

				// If the offset now lies past the largest valid one, it is pulled back. Example:
				// viewport 400 and offset 600; content shrinks from 1000 to 900, so 600 > 500 and
				// the table scrolls to 500.
				if (_scrollArea.ContentOffset.Y > _scrollArea.ContentSize.Height - _scrollArea.ViewportSize.Height)
				{
					_scrollArea.ScrollTo(new Vector2D(0,
						_scrollArea.ContentSize.Height - _scrollArea.ViewportSize.Height));
				}
			}
		}

		public void UpdateMessage(string id, ChatMessage newMessageData)
		{
			var itemToUpdate = _messagesModel.FirstOrDefault(m => m.Id == id);
			if (itemToUpdate != null)
			{
				// The index is kept so the replacement model lands where the old one was.
				var messageIndex = _messagesModel.IndexOf(itemToUpdate);
				_messagesModel.RemoveAt(messageIndex);
				// So far we only need to update not delivered messages
				if (newMessageData.Status == MessageStatus.Failed)
				{
					_messagesModel.AddAt(new MessageNotDeliveredListItemModel()
					{
						Id = newMessageData.Id,
						Text = newMessageData.Text,
						RowWidth = _chatArea.BoundingRect.Width
					}, messageIndex);
					// Only the failed case scrolls to the bottom, keeping X, and only when content
					// is taller than the viewport.
					if (_scrollArea.ContentSize.Height > _scrollArea.ViewportSize.Height)
					{
						_scrollArea.ScrollTo(new Vector2D(_scrollArea.ContentOffset.X,
							_scrollArea.ContentSize.Height - _scrollArea.ViewportSize.Height));
					}
				}
				else
					_messagesModel.AddAt(new RightMessageListItemModel()
					{
						Id = newMessageData.Id,
						Text = newMessageData.Text,
						RowWidth = _chatArea.BoundingRect.Width
					}, messageIndex);
			}
		}
	}
}
