/*
 * Creates web image nodes that share one Game and one IWebImageLoader. It can also add such a node
 * to a container, or take it out again. Register binds the factory to IWebImageNodeFactory in
 * Autofac.
 */
using Autofac;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;

namespace BRITEVEX.SlotoCardsV2.Common.View.Factory
{
    public class WebImageNodeFactory : IWebImageNodeFactory
    {
        private readonly Game _game;
        private readonly IWebImageLoader _webImageLoader;

        public WebImageNodeFactory(Game game, IWebImageLoader webImageLoader)
        {
            _game = game;
            _webImageLoader = webImageLoader;
        }

        /// <summary>
        /// Url is set through the initializer, after the node is constructed with the shared game
        /// and loader.
        /// </summary>
        public WebImageNode Create(string url)
        {
            return new WebImageNode(_game, _webImageLoader, true)
            {
                Url = url
            };
        }
        
        /// <summary>
        /// Returns the created node so the caller can keep it for a later Remove on the same
        /// container.
        /// </summary>
        public WebImageNode CreateAndAttach(ContainerNode containerNode, string url)
        {
            var image = Create(url);
            containerNode.AddChild(image);
            
            return image;
        }
        
        public void Remove(ContainerNode containerNode, WebImageNode imageNode)
        {
            containerNode.RemoveChild(imageNode);
        }
        
        /// <summary>
        /// Registered without a lifetime modifier, so Autofac builds a new factory for each
        /// resolve.
        /// </summary>
        public static void Register(ContainerBuilder builder)
        {
            builder.RegisterType<WebImageNodeFactory>()
                .As<IWebImageNodeFactory>();
        }
    }
}
