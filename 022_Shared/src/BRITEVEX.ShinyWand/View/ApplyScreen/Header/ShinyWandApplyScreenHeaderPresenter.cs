/*
 * Fills the apply screen header for one set. It sets the logo when the images provider already has
 * it, and sets a progress bar and text from the number of collected cards in that set's saved
 * state.
 */
using System.Linq;
using JetBrains.Annotations;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Album.Model;
using BRITEVEX.ShinyWand.Assets;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Header
{
    [UsedImplicitly]
    public class ShinyWandApplyScreenHeaderPresenter : PresenterBase<IShinyWandApplyScreenHeader>
    {
        private readonly ShinyWandImagesProvider _imagesProvider;

        public ShinyWandApplyScreenHeaderPresenter(PresenterParameters parameters, ShinyWandImagesProvider imagesProvider)
            : base(parameters)
        {
            _imagesProvider = imagesProvider;
        }

        public void SetData(AlbumStateAndConfig albumStateAndConfig, SetConfig set)
        {
            ImageStreamNode logo;
            if (_imagesProvider.TryGet(set.LogoUrl, out logo))
            {
                View.SetLogo(logo);
            }

            var total = set.Cards.Length;
            var state = albumStateAndConfig.Sets.FirstOrDefault(s => s.SetId == set.SetId);
            // A set with no state counts as 0 collected. With 3 of 12 collected, the bar is 0.25
            // and the text reads "3/12". A set with no cards shows 0.
            var collected = state != null ? state.Collected : 0;

            View.SetProgress(total > 0 ? (float)collected / total : 0f);
            View.SetProgressText(string.Format("{0}/{1}", collected, total));
        }
    }
}
