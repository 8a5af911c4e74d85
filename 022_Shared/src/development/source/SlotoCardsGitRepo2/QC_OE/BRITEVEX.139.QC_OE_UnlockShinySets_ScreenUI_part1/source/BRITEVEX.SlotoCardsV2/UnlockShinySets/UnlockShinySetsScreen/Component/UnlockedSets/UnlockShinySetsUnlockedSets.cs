/*
 * Shows the unlocked sets inside the popup's sets container by configuring the shared
 * multiple-items presentation with circle settings and consistent move appearance. Calls go
 * AttachToView, then Initialize, then ShowUnlockedSets. Attach stores the popup's scene game,
 * which the item factory callback reads when items are built. Teardown is Deinitialize, then
 * DetachFromView.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets
{
    using System.Threading.Tasks;
    using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation;
    using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;
    using BRITEVEX.SlotoCardsV2.Common.Model.Config;
    using Evtero;
    using UnlockShinySets.UnlockShinySetsScreen.View;
    using UnlockedSets.Factory;
    using View;
    using XLog;

    internal class UnlockShinySetsUnlockedSets : IUnlockShinySetsUnlockedSets
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsUnlockedSets));

        private readonly IMultipleItemsPresentation _multipleItemsPresentation;

        private readonly IUnlockShinySetsItemFactory _itemFactory;

        /// <summary>
        /// These three constants are passed into the circle settings below, together with the
        /// layout and appearance types.
        /// </summary>
        private const double MoveAnimationSpeed = 0.01;

        private const int RadiusCoefficient = 9;

        private const float OverlapItemsFactor = 0.1f;

        private Game _sceneGame;

        public UnlockShinySetsUnlockedSets(
            IMultipleItemsPresentation multipleItemsPresentation,
            IUnlockShinySetsItemFactory itemFactory)
        {
            _multipleItemsPresentation = multipleItemsPresentation;
            _itemFactory = itemFactory;
        }

        public void AttachToView(IUnlockShinySetsScreenPopup unlockSetsPopup)
        {
            _multipleItemsPresentation.Attach(unlockSetsPopup.SetsContainer);
            _sceneGame = unlockSetsPopup.SceneGame;
        }

        public void DetachFromView()
        {
            _multipleItemsPresentation.Dettach();
        }

        public void Initialize(SetConfig[] unlockedSets)
        {
            var settings = new MultipleItemsPresentationCircleSettings(
                MultipleItemsPresentationType.CircleLinkedPair,
                MultipleItemsAppearanceType.MoveAppearanceConsistently, 
                OverlapItemsFactor, 
                MoveAnimationSpeed, 
                RadiusCoefficient);

            _multipleItemsPresentation.Configure(settings);
            // The presentation builds items through this callback, and the callback reads
            // _sceneGame when it runs. AttachToView must therefore come first, or the image nodes
            // get a null scene.
            _multipleItemsPresentation.Initialize(unlockedSets, x => _itemFactory.CreateItem(x, _sceneGame));
        }

        public void Deinitialize()
        {
            _multipleItemsPresentation.Deinitialize();
        }

        /// <summary>
        /// Returns the presentation's own task; the screen presenter awaits it after its open
        /// delay.
        /// </summary>
        public Task<Unit> ShowUnlockedSets()
        {
            return _multipleItemsPresentation.ShowPresentation();
        }
    }
}
