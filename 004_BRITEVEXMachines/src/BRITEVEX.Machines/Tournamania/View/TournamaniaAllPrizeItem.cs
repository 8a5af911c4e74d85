/*
 * Renders one row of a prize list. SetData writes the shortened prize amount and a place label
 * built from a ContestDistributionModel into child text objects that InitializeComponents looks up
 * by id.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using Evtero.Ext;
using BRITEVEX.Shared.Tournamania.Model;

namespace BRITEVEX.Machines.Tournamania.View
{
    [SceneResource("IngameTournamania/scenePrizeItem@.object")]
    
    public class TournamaniaAllPrizeItem:ScrollSceneItem, IDataView<ContestDistributionModel>
    {
        protected TextSceneObject _placeTxt;

        protected TextSceneObject _prizeTxt;

        protected SceneObject _dollarIcon;

        public TournamaniaAllPrizeItem(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }

        public void SetData(ContestDistributionModel model, int role)
        {
            _prizeTxt.Text = model.Prize.ToShortenedString(4);
            // When From and To are both 3 the label is "#3". A range such as From 4, To 10 gives
            // "#4 to #10".
            if (model.From == model.To)
                _placeTxt.Text = "#"+model.From;
            else
                _placeTxt.Text = string.Format("#{0} to #{1}", model.From, model.To);
        }

        protected override void InitializeComponents()
        {
            _placeTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("PlaceTxt"));
            _prizeTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("PrizeTxt"));
            _dollarIcon = _sceneObject.FindById<SceneObject>(FastString.Make("DollarIcon"));
            base.InitializeComponents();
        }

    }
}
