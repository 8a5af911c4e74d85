/*
 * Helpers for scene nodes. WaitForEvent combines an event filter and a cancellation token into a
 * single awaitable task. MoveToContainer moves a node to another parent while keeping its world
 * position and its apparent scale, measuring ancestor scale before and after ReleaseNode.
 * SetTrimmedTextMultiline fits text into a set number of lines with an ellipsis, re-measuring
 * through GetLinesCount after every text change.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace SYDENOR.Common.Utils
{
	public static class NodeExtensions
	{
		public async static Task WaitForEvent(this ContainerNode node, string eventName, CancellationToken stopToken, Action startAction = null)
		{
			TaskCompletionSource<Unit> taskSource = new TaskCompletionSource<Unit>();
			// Cancellation completes the task with a result rather than cancelling it, so awaiting
			// returns normally when stopToken fires. If the token is already cancelled, this
			// callback runs at once.
			CancellationTokenRegistration cancellationRegistration = stopToken.Register(delegate
			{
				taskSource.TrySetResult(Unit.Nothing);
			});
			EventFilterByEventName animationFinishedEventFilter = new EventFilterByEventName(eventName, delegate
			{
				taskSource.TrySetResult(Unit.Nothing);
			});
			// The filter is added before startAction runs, so an event raised by startAction
			// itself is still caught.
			node.EventFilters.Add(animationFinishedEventFilter);
			try
			{
				Action action = startAction;
				if (action != null)
				{
					action();
				}
				await taskSource.Task;
			}
			finally
			{
				// The registration and the filter are removed however the wait ends.
				cancellationRegistration.Dispose();
				node.EventFilters.Remove(animationFinishedEventFilter);
			}
		}

		public static void MoveToContainer(this AbstractNode node, ContainerNode container)
		{
			// The world position and the old ancestor scale must be read before ReleaseNode
			// detaches the node.
			Vector2D worldPosition = node.TransformModel.WorldTransform.Position;
			Vector2D oldParentScale = node.CalculateParentNodeScaleFactor();
			container.AddChild(node.ReleaseNode());
			Vector2D newParentScale = node.CalculateParentNodeScaleFactor();
			// Example: an ancestor scale of 2 before the move and 0.5 after turns a node scale of
			// 1 into 1 × 2 / 0.5 = 4, which still appears at 2. Only position and scale are
			// carried over.
			Vector2D scale = Vector2D.Multiply(node.TransformModel.Scale, Vector2D.Divide(oldParentScale, newParentScale));
			node.TransformModel.Position = node.Parent.CalculateWorldToLocal(worldPosition);
			node.TransformModel.Scale = scale;
		}

		private static Vector2D CalculateParentNodeScaleFactor(this AbstractNode node)
		{
			Vector2D one = Vector2D.One;
			AbstractNode parent = node.Parent;
			// Multiplies the scales of every ancestor up to the root; a node without a parent gets
			// Vector2D.One.
			while (parent != null)
			{
				one = Vector2D.Multiply(one, parent.TransformModel.Scale);
				parent = parent.Parent;
			}
			return one;
		}

		public static AbstractNode ReleaseNode(this AbstractNode node)
		{
			// The node must have a parent. It is removed with ComponentRemoveMode.Disposable and
			// returned so it can be added elsewhere.
			node.Parent.RemoveChild(node, Evtero.Components.ComponentRemoveMode.Disposable);
			return node;
		}

		public static void SetTrimmedTextMultiline(this TextBlockRendererNode textNode, string text, int maxLines, int margin = 0)
		{
			if (string.IsNullOrEmpty(text) || maxLines < 1)
			{
				textNode.TextBlockRenderer.Text = text;
				return;
			}
			textNode.TextBlockRenderer.Text = (text = text.Trim());
			if (textNode.GetLinesCount() > maxLines)
			{
				// Starts from a proportional guess: 300 characters over 6 lines with maxLines 3
				// gives 150. The prefix then grows one character at a time. The loop ends on the
				// first prefix that exceeds maxLines, or on the whole text.
				int lettersCount = maxLines * text.Length / textNode.GetLinesCount();
				string trimmedText;
				do
				{
					trimmedText = text.Substring(0, lettersCount++);
					textNode.TextBlockRenderer.Text = trimmedText;
				}
				while (lettersCount <= text.Length && textNode.GetLinesCount() <= maxLines);
				text = trimmedText;
			}
			int maxWidth = textNode.BoundingRect.Width - margin;
			// Each pass drops one character plus any trailing spaces and shows the rest with "..."
			// until the text fits within the width minus margin and within maxLines.
			while (maxWidth < textNode.TextRenderer.TextBounds.Width || maxLines < textNode.GetLinesCount())
			{
				if (text.Length == 0)
				{
					return;
				}
				text = text.Remove(text.Length - 1).TrimEnd();
				textNode.TextBlockRenderer.Text = text + "...";
			}
		}

		public static int GetLinesCount(this TextBlockRendererNode textNode)
		{
			// Example: text 45 units high with a line height of 20 counts as 3 lines.
			return (int)Math.Ceiling((double)textNode.TextRenderer.TextBounds.Height * 1.0 / (double)textNode.TextRenderer.GlyphMap.LineHeight);
		}
	}
}
