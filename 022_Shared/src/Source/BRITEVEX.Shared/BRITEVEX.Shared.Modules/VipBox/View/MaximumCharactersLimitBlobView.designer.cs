using SYDENOR.Common.UI;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;

// ReSharper disable InconsistentNaming
// ReSharper disable ConvertPropertyToExpressionBody
namespace BRITEVEX.Shared.VipBox.View
{
    [SceneResource(
        "Chat/VIPBox/sceneVIPBoxChatBlobMaxCharactersExcided.object",
        ScreenConstructor.SharedCM,
        ContentSystem.Scenes.SceneVersion._1)]
    public class MaximumCharactersLimitBlobView : UIControlV3
    {
        // ReSharper disable InconsistentNaming
        public RenderStatesNode _blobMaxLimited;
        public BitmapTextNode _txt_maximum_characters;
        // ReSharper restore InconsistentNaming

        public MaximumCharactersLimitBlobView(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
        }

        protected override void InitializeComponents()
        {
            // script nodes 
            _blobMaxLimited = _sceneObject.FindById<RenderStatesNode>("BlobMaxLimited");

            // scene nodes
            _txt_maximum_characters = _blobMaxLimited.FindById<BitmapTextNode>("txt_maximum_characters");
            base.InitializeComponents();
        }
    }
}
