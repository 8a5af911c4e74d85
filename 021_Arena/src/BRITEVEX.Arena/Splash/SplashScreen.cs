/*
 * Base splash screen that creates its view lazily on the first Show and attaches or detaches it
 * under Root. It forwards progress and download calls to the view while one exists. Subclasses
 * must set Screen in CreateSplashScreen.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using XLog;

namespace BRITEVEX.Arena.Splash
{
	public abstract class SplashScreen : ISplashScreen
	{
		protected static readonly Logger Log = LogManager.Default.GetLogger("SplashScreen");
		
		protected readonly ContainerNode Root;
		protected readonly SceneFactory SceneFactory;

		protected ISplashScreenView Screen;
		protected abstract void CreateSplashScreen();
		
		public event Action CancelDownloadRequest = () => { };

		protected SplashScreen(ContainerNode root, SceneFactory sceneFactory)
		{
			Root = root;
			SceneFactory = sceneFactory;
		}
		
		public void Show()
		{
			// The view is created and subscribed only once per view, and later Shows add the same
			// node again.
			if (Screen == null)
			{
				CreateSplashScreen();
				Screen.CancelButtonClicked += OnCancelDownloadClicked;	
			}
			
			if (Screen != null)
			{
				Root.AddChild(Screen.AsNode);
			}
		}

		public void Hide()
		{
			if (Screen != null)
			{
				Root.RemoveChild(Screen.AsNode);
			}
		}

		public virtual void Remove()
		{
			if (Screen != null)
			{
				// Unloads and disposes the view's content and clears Screen, so the next Show
				// builds and subscribes a new view.
				Root.RemoveChild(Screen.AsNode, Evtero.Components.ComponentRemoveMode.ContentUnloadAndDispose);
				Screen = null;
			}
		}

		public virtual void UpdateLoadingProgress(double progressValue)
		{
			// Null-conditional: calls made before Show or after Remove are ignored.
			Screen?.UpdateProgress(progressValue);
		}

		public virtual void SetRemainingDownloadSize(int remainingMb)
		{
			Screen?.ShowRemainingDownloadSizeText(remainingMb);
		}

		public void ShowCancelDownloadButton()
		{
			Screen?.ShowCancelDownloadButton();
		}

		public void HideCancelDownloadButton()
		{
			Screen?.HideCancelDownloadButton();
		}

		public void HideRemainingDownloadSize()
		{
			Screen?.HideRemainingDownloadSizeText();
		}

		private void OnCancelDownloadClicked()
		{
			// Unsubscribes first, so only the first click per view raises CancelDownloadRequest.
			Screen.CancelButtonClicked -= OnCancelDownloadClicked;
			CancelDownloadRequest.Invoke();
		}

		public virtual void Dispose()
		{
			Remove();
		}
	}
}
