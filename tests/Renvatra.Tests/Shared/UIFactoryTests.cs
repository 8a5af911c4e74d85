/*
 * Tests the UI factory that builds a view from the scene resource named in its class attribute. A
 * small content tree is assembled in memory with root, Lobby and Panel nodes, where only the Panel
 * folder holds the scene asset; the factory resolves the attribute's path through that tree, hands
 * the scene and the folder's content manager to the view constructor and, when initialized, binds
 * the view's fields to scene nodes. A further test checks that a content folder handed out twice
 * unloads only when both users have released it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Autofac;
using ContentSystem;
using ContentSystem.Resources;
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class UIFactoryTests
    {
        /// <summary>
        /// The resource path is resolved folder by folder through the content tree: Lobby, then
        /// Panel, then the asset scenePanel.object.
        /// </summary>
        [SceneResource("Lobby/Panel/scenePanel.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
        private class PanelView : IDisposableOwner
        {
            public readonly ContainerNode Scene;
            public readonly IHierarchicContentManager ContentManager;
            /// <summary>
            /// Fields the factory fills from scene nodes; the test expects _okButton to get the
            /// node with id "OkButton" nested under Header and _header the node with id "Header".
            /// </summary>
            public ButtonNode _okButton;
            public ContainerNode _header;

            public PanelView(ContainerNode scene, IHierarchicContentManager contentManager)
            {
                Scene = scene;
                ContentManager = contentManager;
            }

            /// <summary>
            /// Both ownership calls return the object unchanged, so nothing is tracked or disposed
            /// by this view.
            /// </summary>
            public T AddOwnership<T>(T obj) where T : IDisposable => obj;

            public T RemoveOwnership<T>(T obj) where T : IDisposable => obj;
        }

        /// <summary>
        /// Points at a Lobby/Missing folder that Factory never adds to the tree, so this view has
        /// no content to load.
        /// </summary>
        [SceneResource("Lobby/Missing/sceneMissing.object")]
        private class MissingView : PanelView
        {
            public MissingView(ContainerNode scene, IHierarchicContentManager contentManager) : base(scene, contentManager) { }
        }

        // The view's constructor gets its scene object and content manager, as AutofacUiControlResolver hands them.
        private class ConstructorResolver : IUiControlResolver
        {
            public T Resolve<T>(GameComponent sceneObject, IHierarchicContentManager contentManager, ILifetimeScope scope = null) =>
                (T)Activator.CreateInstance(typeof(T), sceneObject, contentManager);
        }

        // A content folder's assets by file name (no scene reader: the scene node stands in the folder as it is).
        private class FolderContentManager : IHierarchicContentManager
        {
            /// <summary>
            /// Assets are looked up by bare file name; Load returns null when the name is absent
            /// or, in the generic form, when the type does not match.
            /// </summary>
            public readonly Dictionary<string, object> Assets = new Dictionary<string, object>();
            public bool Unloaded;
            public IHierarchicContentManager Parent { get; set; }
            public ReadOnlyCollection<IContentManager> Children => new List<IContentManager>().AsReadOnly();
            public void AddChild(IHierarchicContentManager manager) => manager.Parent = this;
            public void RemoveChild(IHierarchicContentManager manager) => manager.Parent = null;
            public T Load<T>(string name, Stream stream = null) where T : class => Assets.TryGetValue(name, out var a) ? a as T : null;
            public object Load(Type type, string name, Stream stream = null) => Assets.TryGetValue(name, out var a) ? a : null;
            public T Load<T>(ResourceInfo info, Stream stream = null) where T : class => null;
            public object Load(Type type, ResourceInfo info, Stream stream = null) => null;
            public Stream OpenStream(string name) => null;
            public string MakeAssetPath(string basePath, string assetName) => basePath + "/" + assetName;
            /// <summary>
            /// Records the unload so the last test can see when the provider releases the folder.
            /// </summary>
            public void UnLoad() => Unloaded = true;
            public void Dispose() { }
        }

        private static UIFactoryBase Factory(out ContainerNode scene, out FolderContentManager panelContent)
        {
            // The nodes are built with a null game, so these tests need no running game.
            scene = new ContainerNode(null) { Id = "root" };
            var header = new ContainerNode(null) { Id = "Header" };
            header.AddChild(new ButtonNode(null) { Id = "OkButton" });
            scene.AddChild(header);

            panelContent = new FolderContentManager();
            // The scene node itself is stored as the asset, so loading scenePanel.object returns
            // this exact instance, which the first test checks with Assert.Same.
            panelContent.Assets["scenePanel.object"] = scene;
            // The root and Lobby folders get empty content managers; only Panel holds the asset.
            var root = new ContentNode("", new FolderContentManager());
            var lobby = new ContentNode("Lobby", new FolderContentManager());
            lobby.AddChild(new ContentNode("Panel", panelContent));
            root.AddChild(lobby);

            // The chain runs from the content hierarchy through the provider, resource factory and
            // scene factory to the implementor, which builds views with the constructor resolver.
            var sceneFactory = new ContentSystem.Scenes.SceneFactory(new ResourceFactory(new ContentProvider(new ContentHierarchy(root))));
            return new UIFactoryBase(new UIFactoryImplementor(sceneFactory, new ConstructorResolver()), new UiControlSceneMetadataResolver());
        }

        [Fact]
        public void The_factory_creates_a_view_on_its_scene_with_its_fields_bound_to_the_scene_nodes()
        {
            var factory = Factory(out var scene, out var panelContent);

            // Passing initialize: true is what makes the factory bind fields; without it _okButton
            // stays null, as the last assertion shows.
            var view = factory.Create<PanelView>(initialize: true);

            Assert.Same(scene, view.Scene);
            Assert.Same(panelContent, view.ContentManager);
            Assert.Same(scene.Children[0], view._header);
            Assert.Equal("OkButton", view._okButton.Id.String);
            Assert.Null(factory.Create<PanelView>()._okButton);
        }

        [Fact]
        public void A_view_whose_scene_folder_is_missing_raises_a_content_exception()
        {
            var factory = Factory(out _, out _);

            // With no Missing folder under Lobby, resolving the resource raises ContentException.
            Assert.Throws<ContentException>(() => factory.Create<MissingView>(true));
        }

        [Fact]
        public void A_content_folder_unloads_its_assets_when_its_last_user_releases_it()
        {
            var folder = new FolderContentManager();
            var root = new ContentNode("", null);
            root.AddChild(new ContentNode("Icons", folder));
            var provider = new ContentProvider(new ContentHierarchy(root));

            // Both calls hand out the same folder; it is unloaded only after the second handle is
            // disposed.
            var first = provider.Get("Icons");
            var second = provider.Get("Icons");
            first.Dispose();
            Assert.False(folder.Unloaded);
            second.Dispose();
            Assert.True(folder.Unloaded);
        }
    }
}
