/*
 * Routes cheat-area touches on a multi-engine slot to the right engine and reel. At initialization
 * each engine's icons_holder_N container gets a child touch widget sized to that engine's slot. A
 * nested wrapper tags the widget's touch events with the engine index and forwards them to
 * ProcessTouch in the base class. GetReelIndex then maps a touch into that holder's local space
 * and divides by the engine's reel width. Dispose detaches the wrappers from their widgets.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.UI.Controls;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	internal class MultiEngineCheatArea : AbstractCheatArea
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("MultiEngineCheatArea");

		private ContainerNode _reelScene;
		private readonly MultiEngineReelConfigComponent _config;
		private readonly List<Size> _engineReelSizes;
		private readonly List<Rectangle> _engineAreas;
		private readonly List<IndexedTouchWrapper> _wrappers;

		public MultiEngineCheatArea(
			Game game,
			ContainerNode reelScene,
			MultiEngineReelConfigComponent config,
			IReelCheatConfig reelCheatConfig = null) : base(game, reelCheatConfig)
		{
			_reelScene = reelScene;
			_config = config;
			_wrappers = new List<IndexedTouchWrapper>(_config.EnginesCount);
			_engineAreas = new List<Rectangle>(_config.EnginesCount);
			_engineReelSizes = new List<Size>(_config.EnginesCount);
			foreach (var reelConfig in _config.ReelConfigs)
			{
				// Width is the symbol width, i.e. one reel column, and height is the full slot
				// height. GetReelIndex divides by this width and indexes the list by engine, so
				// list order must follow ReelConfigs order.
				_engineReelSizes.Add(new Size((int)reelConfig.SymbolSize.X, (int)reelConfig.SlotSize.Y));
			}
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			//create touch nodes in scene
			for (int engineIndex = 0; engineIndex < _config.EnginesCount; ++engineIndex)
			{
				// Unlike _engineReelSizes, the width here is the whole slot, so the touch widget
				// covers every reel of the engine.
				var reelSize = new Size((int)_config.ReelConfigs[engineIndex].SlotSize.X,
					(int)_config.ReelConfigs[engineIndex].SlotSize.Y);

				var iconsHolder = FindByIdContainerNode(_reelScene, $"icons_holder_{engineIndex}");

				if (iconsHolder == null)
				{
					throw new InvalidOperationException(
						$"Not found node by pattern: {"icons_holder_{0}"} with id: {engineIndex}");
				}

				// As a child of the holder, the widget's touchable rectangle is in holder-local
				// coordinates, starting at the holder's origin.
				var touchListener = new WidgetNode(_reelScene.Game);
				touchListener.Disabled = false;
				touchListener.TouchableArea = new Rectangle(Vector2D.Zero, reelSize);
				iconsHolder.AddChild(touchListener);

				var tlw = new IndexedTouchWrapper(engineIndex, touchListener);
				_wrappers.Add(tlw);
				tlw.Touch += WrapperOnTouch;

				// Transforming the local origin gives the holder's global top-left corner, which
				// together with reelSize forms the engine's screen rectangle.
				var iconsHolderPositionTM = iconsHolder.CalculateTransformModel();
				var iconsHolderGlobalPosition = iconsHolderPositionTM.TransformVector(Vector2D.Zero);
				var engineArea = new Rectangle(iconsHolderGlobalPosition, reelSize);
				_engineAreas.Add(engineArea);
			}
		}

		/// <summary>
		/// Unsubscribing stops widget touch events from reaching ProcessTouch once this area is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (var iw in _wrappers)
				{
					iw.Unsubscribe();
				}
			}
			base.Dispose(disposing);
		}

		protected override int GetReelIndex(int index, Evtero.Input.Touch touch)
		{
			var iconHolderNode = _reelScene.FindById($"icons_holder_{index}");
			var iconHolderTransform = iconHolderNode.CalculateTransformModel();
			var touchLocation = new Vector2D(touch.Location);
			var localTouchLocation = iconHolderTransform.InvertTransformVector(touchLocation);
			// The cast applies before the division, so this is integer division: with a reel width
			// of 150, a local X of 320 gives 320 / 150 = 2, the third reel.
			return (int)localTouchLocation.X / _engineReelSizes[index].Width;
		}

		/// <summary>
		/// Depth-first, pre-order search that returns the first node whose Id matches and that is a
		/// ContainerNode. A matching node of another type is passed over and its children are
		/// searched. A null children list or a null child is logged with the node's full path.
		/// </summary>
		private ContainerNode FindByIdContainerNode(AbstractNode node, string id)
		{
			var cont = node as ContainerNode;

			if (node.Id == id && cont != null)
			{
				return cont;
			}
			ContainerNode result = null;
			var children = node.Children;

			if (children == null)
			{
				Log.Error(LogCategory.Machine, "Children is null. Node " + GetFullNodeId(node));
			}
			var childrenCount = children.Count;
			for (int i = 0; i < childrenCount; i++)
			{
				var child = children[i];
				if (child == null)
				{
					var text = "Child is null. Node " + GetFullNodeId(node) + "\n";
					text += "Child index: " + i + "\n";
					text += "Children count: " + childrenCount + "\n";
					text += "Children: ";
					for (int j = 0; j < childrenCount; j++)
					{
						text += children[j] == null ? "null; " : GetNodeId(children[j]) + "; ";
					}
					Log.Error(LogCategory.Machine, text);
				}
				result = FindByIdContainerNode(child, id);
				if (result != null)
				{
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Walks up to the root, prepending each ancestor's id. A node icons_holder_0 under reels
		/// under a root named scene gives scene/reels/icons_holder_0/, with a trailing slash.
		/// </summary>
		private string GetFullNodeId(AbstractNode node, string id = "")
		{
			var newId = GetNodeId(node) + "/" + id;

			if (node.Parent != null)
			{
				return GetFullNodeId(node.Parent, newId);
			}

			return newId;
		}

		private string GetNodeId(AbstractNode node)
		{
			// Null and empty Ids get distinct placeholders, so log lines show which case occurred.
			var result = "";
			if (node.Id == null)
			{
				result = "{null Id}";
			}
			else if (node.Id == "")
			{
				result = "{empty Id}";
			}
			else
			{
				result = node.Id.String;
			}

			return result;
		}

		private void WrapperOnTouch(int engine, Evtero.Events.AbstractTouchEvent e)
		{
			ProcessTouch(engine, e);
		}

		private class IndexedTouchWrapper
		{
			private readonly int _index;
			private readonly WidgetNode _object;

			///<summary> index, touch event </summary>
			public event Action<int, Evtero.Events.AbstractTouchEvent> Touch = delegate { };

			public IndexedTouchWrapper(int index, WidgetNode obj)
			{
				_index = index;
				_object = obj;
				_object.TouchEvent += ObjectOnTouchEvent;
			}

			private void ObjectOnTouchEvent(AbstractNode sceneObject, Evtero.Events.AbstractTouchEvent abstractTouchEvent)
			{
				Touch(_index, abstractTouchEvent);
			}

			public void Unsubscribe()
			{
				_object.TouchEvent -= ObjectOnTouchEvent;
			}
		}
	}
}
