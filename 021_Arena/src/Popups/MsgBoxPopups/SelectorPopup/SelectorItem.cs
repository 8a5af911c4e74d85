/*
 * Shows one entry of SelectorPopup's list as its name and a checkbox. SetData copies the wrapped
 * model's Name and IsSelected flag into the row, so the checkbox reflects selection only as of the
 * last SetData call. The popup changes the flag, not this row.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Dev.UI
{
    [SceneResource("Popups/ServicePopup/sceneServerSelectionItem.object")]
    public class SelectorItem : ScrollSceneItem, IDataView<Selectable<SelectItemModel>>
    {
        protected TextSceneObject _textItem;
        protected CheckBox _checkboxItem;

        public SelectorItem(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public void SetData(Selectable<SelectItemModel> model, int tag)
        {
            _textItem.Text = model.Data.Name;
            _checkboxItem.Down = model.IsSelected;
        }

        protected override void InitializeComponents()
        {
            // These lookups must run before SetData, which writes to both controls.
            _textItem = _sceneObject.FindById<TextSceneObject>(FastString.Make("TextItem"));
            _checkboxItem = _sceneObject.FindById<CheckBox>(FastString.Make("CheckboxItem"));

            base.InitializeComponents();
        }
    }
}
