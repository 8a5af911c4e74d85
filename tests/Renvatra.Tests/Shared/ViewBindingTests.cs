/*
 * Tests how a view class is tied to a scene. The SceneResource attribute gives the resolver the
 * scene path and the Gmf format version. ViewFieldsInitializeCommand then fills each public node
 * field from a node tree, matching the field name without its underscore and with a capital first
 * letter, as _okButton becomes OkButton. A field can be pointed at a node of another name under a
 * given parent. A field with no matching node stays null, and resolving a type without the
 * attribute throws.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class ViewBindingTests
    {
        /// <summary>
        /// The resolver reads this attribute; UnboundView has no attribute, which is why resolving
        /// it throws.
        /// </summary>
        [SceneResource("Lobby/Panel/scenePanel@.object")]
        private class PanelView
        {
            public ContainerNode _header;
            public ButtonNode _okButton;
            public ContainerNode _items;
            public SpriteNode _itemIcon;
            /// <summary>
            /// The test tree has no node named Badge, so this field is expected to stay null.
            /// </summary>
            public ContainerNode _badge;
        }

        private class UnboundView
        {
        }

        // root { Header { Icon, OkButton }, Items { Icon } }
        private static ContainerNode Scene(out SpriteNode itemIcon)
        {
            // The tree holds two nodes with the Id Icon, one under Header and one under Items; the
            // override in the first test must pick the one under Items.
            var root = new ContainerNode(null) { Id = "root" };
            var header = new ContainerNode(null) { Id = "Header" };
            header.AddChild(new SpriteNode(null) { Id = "Icon" });
            header.AddChild(new ButtonNode(null) { Id = "OkButton" });
            var items = new ContainerNode(null) { Id = "Items" };
            itemIcon = new SpriteNode(null) { Id = "Icon" };
            items.AddChild(itemIcon);
            root.AddChild(header);
            root.AddChild(items);
            return root;
        }

        [Fact]
        public void A_view_finds_its_scene_and_its_fields_are_bound_to_nodes_by_name()
        {
            var metadata = new UiControlSceneMetadataResolver().Resolve(typeof(PanelView));
            Assert.Equal("Lobby/Panel/scenePanel@.object", metadata.Path);
            Assert.Equal(SceneVersion.Gmf, metadata.Version);

            var root = Scene(out var itemIcon);
            var view = new PanelView();
            // The trailing arguments name the field _itemIcon, the field _items whose node is
            // searched, and the node Id Icon, so the Items copy is bound and not the Header one.
            new ViewFieldsInitializeCommand().Execute(view, root, root, "_itemIcon", "_items", "Icon");

            Assert.Same(root.Children[0], view._header);
            Assert.Equal("OkButton", view._okButton.Id.String);
            Assert.Same(root.Children[1], view._items);
            Assert.Same(itemIcon, view._itemIcon);
        }

        [Fact]
        public void A_node_missing_from_the_scene_leaves_its_field_empty_and_a_view_without_a_scene_is_refused()
        {
            var root = Scene(out _);
            var view = new PanelView();
            // Without the override no node is named after _itemIcon and it stays null, while
            // fields whose names match nodes are still bound.
            new ViewFieldsInitializeCommand().Execute(view, root, root);

            Assert.Null(view._badge);
            Assert.Null(view._itemIcon);
            Assert.NotNull(view._okButton);
            Assert.Throws<InvalidOperationException>(() => new UiControlSceneMetadataResolver().Resolve(typeof(UnboundView)));
        }
    }
}
