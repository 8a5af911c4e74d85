/*
 * The regular loading indicator control, loaded from its own scene resource. Its preloader text
 * starts hidden. WithText shows it immediately or after a delay on the frame pulse, Reset hides
 * it, and Cancel is a no-op.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.Localization;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.Overlays
{
    [SceneResource("LoadingIndicator/scenePreloaderWithText.object", ScreenConstructor.SharedCM)]
	public class RegularLoadingIndicator : UIControlV3, ICancellable
	{
	    public MultilineBitmapTextNode _preloaderText;

	    public RegularLoadingIndicator(ContainerNode rootNode, IHierarchicContentManager contentManager)
	            :base(rootNode, contentManager)
	    {
	        // This line relies on InitializeComponents, the only place _preloaderText is assigned,
	        // having run during base construction.
	        _preloaderText.Visible = false;
	    }

	    /// <summary>
	    /// Callers cannot await this method. Example: a delay of 250 reveals the text 250 ms later,
	    /// and any value at or below 0 reveals it within the same call.
	    /// </summary>
	    public async void WithText(int delayShowing)
        {
	        if (delayShowing > 0)
	        {
                await GameTimer.Wait(TimeSpan.FromMilliseconds(delayShowing), FramePulse);
	            _preloaderText.Visible = true;
            }
	        else
	        {
	            _preloaderText.Visible = true;
            }
	    }

	    public void SetPosition(Vector2D position)
	    {
	        TransformModel.Position = position;
	    }

	    public void Reset()
	    {
	        _preloaderText.Visible = false;
	    }

	    public void Cancel()
	    {
	        // empty
	    }

        protected override void InitializeComponents()
	    {
	        _preloaderText = _sceneObject.FindById<MultilineBitmapTextNode>("PreloaderText");

	        base.InitializeComponents();
	    }
	}
}
