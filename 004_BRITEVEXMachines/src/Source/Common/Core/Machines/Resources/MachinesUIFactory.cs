/*
 * UI factory for machine scenes. Create reads the scene path from the type's
 * MachinesSceneResourceAttribute, and CreateWithContentManager builds a node on a named content
 * branch that the node then owns. Both the content provider and the scene factory come from the
 * machine resource stack, and the factory is bound to the given lifetime scope.
 */
using System;
using Autofac;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.UI
{
    public class MachinesUIFactory : RenvatraUIFactoryBase
    {
        private readonly MachinesContentProvider _contentProvider;

        public readonly MachinesSceneFactory SceneFactory;

        public MachinesUIFactory(MachinesContentProvider contentProvider, MachinesSceneFactory sceneFactory, IUiControlResolver uiControlResolver, IUiControlSceneMetadataResolver uiControlSceneMetadataResolver, Game game, ILifetimeScope scope)
            : base(uiControlSceneMetadataResolver, new UIFactoryImplementor(sceneFactory, uiControlResolver), game)
        {
            _contentProvider = contentProvider;
            SceneFactory = sceneFactory;

            WithScope(scope);
        }

        public override T Create<T>(bool initialize = false, object tag = null)
        {
            // The plain Create is redirected so machine views use MachinesSceneResourceAttribute
            // paths rather than the base attribute.
            return Create<T, MachinesSceneResourceAttribute>(initialize, tag);
        }

        public T Create<T, TAttr>(bool initialize = false, object tag = null) where T : IDisposableOwner where TAttr : ResourcePathAttribute
        {
            // The path comes from the TAttr attribute on T, with the tag passed along. The scene
            // is always created as Scene3.
            var resMetadata = ResourceMetadataUtils.GetResourceMetadata<TAttr>(typeof(T), tag);
            return base.Create<T>(resMetadata.Path, SceneVersion.Scene3, initialize);
        }

        public T CreateWithContentManager<T>(string contentManagerKey, Func<IHierarchicContentManager, T> factory) where T : AbstractNode
        {
            var contentNode = _contentProvider.Get(contentManagerKey);
            var node = factory(contentNode.ContentManager);

            // The created node takes ownership of the content node, tying that content's lifetime
            // to the node.
            node.AddOwnership(contentNode);
            return node;
        }
    }
}
