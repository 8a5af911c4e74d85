/*
 * Spinner control loaded from a scene resource. Its text label is looked up by id during
 * initialization, so WithText can only be used after InitializeComponents has run.
 */
using Evtero;
using Evtero.Ext.Components;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Common.Views.Overlays
{
    [SceneResource( "scenePreloaderWithText.object", ScreenConstructor.Auto )]
    public class SpinnerOverlayWithText : UIControl
    {
        protected MultilineTextSceneObject _preloaderText;

        public SpinnerOverlayWithText( SceneObject rootSceneObject ) : base( rootSceneObject )
        {
        }

        public void WithText( string text )
        {
            _preloaderText.Text = text;
        }

        protected override void InitializeComponents()
        {
            _preloaderText = _sceneObject.FindById<MultilineTextSceneObject>( FastString.Make( "PreloaderText" ) );
            base.InitializeComponents();
        }
    }
}
