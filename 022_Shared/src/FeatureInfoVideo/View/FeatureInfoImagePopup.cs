/*
 * Popup that hosts a web image node with a visible close button. SetImage starts loading a URL and
 * returns a task completed with the node's Loaded result. Clicking close closes the popup with
 * Unit.Nothing.
 */
using System.Threading.Tasks;
using BRITEVEX.CommonViews.Items;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.FeatureInfoVideo.View
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	public class FeatureInfoImagePopup : PopupV3<Unit>
	{
		private readonly BackGroundWebImageNode _imageNode;

		/// <summary>
		/// This task is completed once, by the first Loaded callback, so the popup serves a single
		/// image load.
		/// </summary>
		private readonly TaskCompletionSource<bool> _imageLoadingTask;

		public FeatureInfoImagePopup(ContainerNode node, UIFactory uiFactory, WebImageLoader webImageLoader) : base(node, null)
		{
			_imageLoadingTask = new TaskCompletionSource<bool>();

			_imageNode = new BackGroundWebImageNode(_sceneObject.Game, webImageLoader, true)
				.WithCloseButton(uiFactory);
			_imageNode.SetCloseButtonVisible(true);

			_imageNode.CloseClick += OnCloseButtonClick; 

			_sceneObject.AddChild(_imageNode);
		}

		void OnCloseButtonClick()
		{
			this.DoClose(Unit.Nothing);
		}

		public Task<bool> SetImage(string url)
		{
			_imageNode.Loaded += HandleImageLoaded;
			_imageNode.Url = url;
			return _imageLoadingTask.Task;
		}

		void HandleImageLoaded(bool isLoaded)
		{
			_imageLoadingTask.SetResult(isLoaded);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// The handlers are removed after base disposal, so the image node no longer calls into
			// this popup.
			_imageNode.Loaded -= HandleImageLoaded;
			_imageNode.CloseClick -= OnCloseButtonClick;
		}
	}
}
