/*
 * Builds a bare scene tree with the ids ShareFreespinsPopup looks up, constructs the popup over it
 * and reads back the texts it set.
 */
using BRITEVEX.Machines.UI.Popups.ShareFreespins;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Xunit;

namespace Renvatra.Tests.Resources
{
    public class AppResourcesTests
    {
        /// <summary>
        /// Sets the node's Id and returns the node itself, so nodes can be named inline as they are
        /// added.
        /// </summary>
        private static T Named<T>(T node, string id) where T : SceneObject
        {
            node.Id = FastString.Make(id);
            return node;
        }

        // The share-free-spins popup takes its title and button text from the embedded SM.Shared.Resources.AppResources.
        [Fact]
        public void The_share_free_spins_popup_reads_its_texts_from_the_embedded_resources()
        {
            var game = new Game(null);
            var root = new SceneObject(game, null);
            var title = Named(new TextSceneObject(game, null, null), "TitleTxt");
            var share = Named(new Button(game, null), "ShareBtn");
            var label = Named(new TextSceneObject(game, null, null), "BtnName");
            // BtnName is a child of ShareBtn, and the button text is asserted on that label.
            share.AddChild(label);
            root.AddChild(title);
            root.AddChild(share);
            root.AddChild(Named(new Button(game, null), "CloseBtn"));

            // Constructing the popup is enough to fill both texts. The instance itself is not
            // kept.
            new ShareFreespinsPopup(root);

            Assert.Equal("SHARE YOUR LUCK!", title.Text);
            Assert.Equal("SHARE FREE SPINS", label.Text);
        }
    }
}
