/*
 * Shows an image read from a stream inside a container node. The container is made visible, its
 * children are removed with the given mode, and one new ImageStreamNode on the stream is added.
 * HandleCustomImage first hides a default node, so only the custom image is seen.
 */
using System.IO;
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using SYDENOR.Common.API.Messages.ViewCustomization;
using SYDENOR.Common.UI.Controls.V3;

namespace SYDENOR.Common.View.Customization
{
    public static class ViewCustomizationExtensions
    {
        public static void HandleCustomImage(this Stream stream, GameComponent defaultNode, ContainerNode dynamicNode)
        {
            defaultNode.Hidden = true;
            stream.AddCustomImage(dynamicNode);
        }

        public static void AddCustomImage(this Stream stream, 
            ContainerNode containerNode,
            ComponentRemoveMode mode = ComponentRemoveMode.ReleaseDataContext)
        {
            containerNode.Hidden = false;
            var imageStreamNode = new ImageStreamNode(containerNode.Game);
            imageStreamNode.SetStream(stream);
            containerNode.RemoveAllChildren(mode);
            containerNode.AddChild(imageStreamNode);
        }
    }
}
