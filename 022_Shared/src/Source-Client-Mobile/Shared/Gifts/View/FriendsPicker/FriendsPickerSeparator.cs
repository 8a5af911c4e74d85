/*
 * Two scroll list items. MarginListItem is a spacer whose reported size is the size given by its
 * last SetData call. FriendsPickerSeparator comes from a separator scene resource, looks up its
 * child with id "Separator" during initialization and ignores the data passed to SetData.
 */
using Evtero;
using Evtero.MVC;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Gifts.Model;

namespace BRITEVEX.Shared.Gifts.View.FriendsPicker
{
    public class MarginListItem : ScrollSceneItem, IDataView<MarginListItem.Size>
    {
        /// <summary>
        /// Stays at the default size until SetData is first called.
        /// </summary>
        private global::Evtero.Size _size;

        public MarginListItem(SceneObject sceneObject) : base(sceneObject) { }

        public void SetData(Size model, int tag)
        {
            // The incoming size is copied into a new engine Size, so later changes to the model
            // object do not change this item.
            _size = new global::Evtero.Size(model.Width, model.Height);
        }

        public override global::Evtero.Size ItemSize => _size;

        public class Size
        {
            public int Width;
            public int Height;

            /// <summary>
            /// Copies width and height out of the engine Size into plain fields.
            /// </summary>
            public Size(global::Evtero.Size size)
            {
                Width = size.Width;
                Height = size.Height;
            }
        }
    }

    [SceneResource("Popups/sceneFriendPickerSeparator.object")]
    public class FriendsPickerSeparator : ScrollSceneItem, IDataView<FriendsPickerSeparatorData>
    {
        protected SceneObject _separator;

        public FriendsPickerSeparator(SceneObject sceneObject) : base(sceneObject) { }

        public void SetData(FriendsPickerSeparatorData model, int tag)
        {
        }

        protected override void InitializeComponents()
        {
            // The child is looked up before the base initialization runs.
            _separator = _sceneObject.FindById<SceneObject>(FastString.Make("Separator"));
            base.InitializeComponents();
        }
    }
}
