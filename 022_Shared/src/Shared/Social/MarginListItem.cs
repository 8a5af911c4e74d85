/*
 * Provides a blank scroll-list item that only takes up space. Its data model is a width and
 * height, and ItemSize reports them so the list leaves a gap of that size.
 */
using Evtero;
using Evtero.Scene.V3;
using Evtero.Content;
using SYDENOR.Common.UI.Controls;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using Evtero.Ext;
using Evtero.MVC;

namespace BRITEVEX.Shared.Gifts.View.FriendsPicker
{
    public class MarginListItemNode : ScrollItemNode, IDataView<MarginListItemNode.Size>
    {
        private Evtero.Size _size;

        public MarginListItemNode(AbstractNode sceneObject, IHierarchicContentManager contentManager)
            : base(sceneObject, contentManager)
        {
        }

        /// <summary>
        /// Copies the model's numbers into a new Evtero.Size; later changes to the model object are
        /// only seen after SetData runs again.
        /// </summary>
        public void SetData(Size model, int tag)
        {
            _size = new Evtero.Size(model.Width, model.Height);
        }

        public override Evtero.Size ItemSize => _size;

        public class Size
        {
            public int Width;
            public int Height;

            public Size(Evtero.Size size)
            {
                Width = size.Width;
                Height = size.Height;
            }
        }
    }
}
