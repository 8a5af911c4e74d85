/*
 * Base for menu entry views. The constructor sizes the control to its first button's touchable
 * area and turns that button's up-touch into the Clicked event, while derived views supply SetData
 * and HandleBadge.
 */
using System;
using System.Linq;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Panels.MainMenu;

namespace BRITEVEX.Arena.Panels.UI
{
	public abstract class MenuItemViewBase : UIControlV3
	{
		/// <summary>
		/// Starts with an empty handler, so the constructor's touch callback can invoke it with no
		/// null check.
		/// </summary>
		public event Action Clicked = delegate {};

		public abstract void SetData(string title, int badgeNumber, MenuItemType type);

		public abstract void HandleBadge();

		protected MenuItemViewBase(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
			// First throws if the root holds no ButtonNode. Both rectangles below keep their X and
			// Y and take only width and height from the button.
			var button = rootNode.FindByType<ButtonNode>().First();
			BoundingRect = new Evtero.Rectangle(BoundingRect.X, BoundingRect.Y, button.TouchableArea.Width, button.TouchableArea.Height);
			_sceneObject.BoundingRect = new Evtero.Rectangle(_sceneObject.BoundingRect.X, _sceneObject.BoundingRect.Y, button.TouchableArea.Width, button.TouchableArea.Height);
			button.TouchEvent += (w, e) => e.FilterEvent<UpEvent>(() =>
			{
				Clicked();
			});
		}
	}
}
