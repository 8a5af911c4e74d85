/*
 * Shows a titled, scrollable list of SelectItemModel entries, lets the user pick one, and closes
 * with the picked model. The builder methods chain. WithData wraps each item in Selectable and
 * builds the table and its list model, so it must run before WithSelectedFirst, which calls
 * Invalidate on that model. Tapping a row clears every flag, selects that row, refreshes the list
 * and shows the Go button. Pressing Go closes the popup with the selected item's data. A
 * BindableSelectItems source can also trigger refreshes through its ModelChanged callback.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Dev.UI
{
    [SceneResource("Popups/ServicePopup/sceneServerSelectionPopup@.object")]
    public class SelectorPopup : Popup<SelectItemModel>
    {
        private readonly UIFactory _uiFactory;
        private List<Selectable<SelectItemModel>> _itemList;
        private SimpleListModel<Selectable<SelectItemModel>> _dataModel;
        protected SceneObject _placeForItem;
        protected TextSceneObject _titleText;
        protected Button _mainButton;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        public SelectorPopup(SceneObject rootSceneObject, UIFactory uiFactory) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            _uiFactory = uiFactory;
            _mainButton.Clicked += MainButtonOnClicked;
            // Hidden until an item is selected; UpdateOkButton keeps its visibility in step with
            // the flags.
            _mainButton.Visible = false;
            _btnName.Text = AppResources.Popups_btnName_Go;
        }

        public SelectorPopup WithTitle(string title)
        {
            _titleText.Text = title;

            return this;
        }

        public SelectorPopup WithSelectedFirst()
        {
            // An empty or missing list is allowed here, but _dataModel must already exist, so
            // WithData has to be called first.
            if (_itemList != null && _itemList.Any())
            {
                _itemList.First().IsSelected = true;
            }

            _dataModel.Invalidate();
            UpdateOkButton();

            return this;
        }

        public SelectorPopup WithData(IList<SelectItemModel> data)
        {
            // Each item is wrapped in a new Selectable with IsSelected false, so earlier
            // selections are not carried over.
            _itemList = data.Select(sm => new Selectable<SelectItemModel>(sm)).ToList();

            var dataViewBindingEx = new DataViewBindingEx();
            dataViewBindingEx.Bind<Selectable<SelectItemModel>, SelectorItem>();
            dataViewBindingEx.RegisterViewFactory(_uiFactory.CreateAndInitialize<SelectorItem>);

            _dataModel = new SimpleListModel<Selectable<SelectItemModel>>(_itemList);
            // The table takes the placeholder's size and builds each row as a SelectorItem through
            // the binding.
            var table = ModelViewUtils.CreateTable(Game, dataViewBindingEx, _placeForItem.Model.Size);
            table.DataModel = _dataModel;
            table.IndexTouchUp += ScrollOnIndexTouchUp;

            _placeForItem.AddChild(table);

            return this;
        }

        public SelectorPopup WithData(BindableSelectItems data)
        {
            // Subscribes before the list is built; the handler does nothing until _dataModel
            // exists.
            data.ModelChanged += ModelChanged;

            return WithData(data.SelectItems);
        }

        private void ModelChanged()
        {
            if (_dataModel != null)
            {
                _dataModel.Invalidate();
            }
        }

        private void ScrollOnIndexTouchUp(Index index)
        {
            // Clearing every flag first leaves exactly one item selected. With three items,
            // tapping Row 2 leaves only the third item selected.
            foreach (var item in _itemList)
            {
                item.IsSelected = false;
            }
            _itemList[index.Row].IsSelected = true;

            _dataModel.Invalidate();
            UpdateOkButton();
        }

        private void UpdateOkButton()
        {
            _mainButton.Visible = _itemList.Any(x => x.IsSelected);
        }

        private void MainButtonOnClicked()
        {
            // First with a predicate throws when nothing matches. The button is visible only after
            // UpdateOkButton found a selected item.
            var defaultItem = _itemList.First(x => x.IsSelected).Data;

            DoClose(defaultItem);
        }

        protected override void InitializeComponents()
        {
            _placeForItem = _sceneObject.FindById<SceneObject>(FastString.Make("PlaceForItem"));
            _titleText = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleText"));
            _mainButton = _sceneObject.FindById<Button>(FastString.Make("MainButton"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _btnName = _mainButton.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }
    }
}
