/*
 * Builds "locked" placeholder controllers for three bottom-panel features: SlotoCards, Adventures
 * and Tournaments. The constructor fills a lookup table with one builder lambda per feature. Each
 * lambda writes the requested position into a Parameter object created once for that feature. It
 * then builds a LockBottomIconController specialised on that feature's lock view.
 * CreateControllerForFeature only looks up the lambda and calls it, and returns null for any icon
 * without an entry.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class BottomLockIconControllersFactory : IBottomLockIconControllersFactory
    {
        /// <summary>
        /// Keyed by icon id. Each value takes the same four arguments as
        /// CreateControllerForFeature. Only the constructor adds entries.
        /// </summary>
        private readonly Dictionary<FeatureIcon, Func<FeatureIcon, IViewContext, IControllerFactory, int, 
            BottomIconControllerBase>> _factory = new Dictionary<FeatureIcon, Func<FeatureIcon, IViewContext, IControllerFactory, int, BottomIconControllerBase>>();
        
        public BottomLockIconControllersFactory()
        {
            // This object is created once and captured by the lambda below. Every call therefore
            // writes into the same Parameter instance rather than a new one.
            var slotoCardsParameter = new LockBottomIconController<SlotoCardsLockIconView>.Parameter()
            {
                FeatureIcon = FeatureIcon.SlotoCards,
                GameFeature = GameFeature.SlotoCard,
            };
            
            _factory.Add(FeatureIcon.SlotoCards, 
                (iconId, viewContext, controllerFactory, iconGlobalPosition) =>
                {
                    // PositionId is set just before CreateEx so that the build receives the
                    // position from the current call.
                    slotoCardsParameter.PositionId = iconGlobalPosition;
                    return controllerFactory.CreateEx<LockBottomIconController<SlotoCardsLockIconView>>
                        (slotoCardsParameter).WithContext(viewContext).Build();
                });
            
            // The Adventures icon is paired with the SlotoQuest game feature, not a feature named
            // Adventures.
            var slotoQuestParameter = new LockBottomIconController<AdventuresLockIconView>.Parameter()
            {
                FeatureIcon = FeatureIcon.Adventures,
                GameFeature = GameFeature.SlotoQuest
            };
            
            _factory.Add(FeatureIcon.Adventures, 
                (iconId, viewContext, controllerFactory, iconGlobalPosition) =>
            {
                slotoQuestParameter.PositionId = iconGlobalPosition;
                return controllerFactory.CreateEx<LockBottomIconController<AdventuresLockIconView>>
                    (slotoQuestParameter).WithContext(viewContext).Build();
            });
            
            var tournomaniaParameter = new LockBottomIconController<TournamaniaLockIconView>.Parameter()
            {
                FeatureIcon = FeatureIcon.Tournaments,
                GameFeature = GameFeature.Tournaments,
            };
            
            _factory.Add(FeatureIcon.Tournaments, 
                (iconId, viewContext, controllerFactory, iconGlobalPosition) =>
                {
                    tournomaniaParameter.PositionId = iconGlobalPosition;
                    return controllerFactory.CreateEx<LockBottomIconController<TournamaniaLockIconView>>
                        (tournomaniaParameter).WithContext(viewContext).Build();
                });
        }
        
        public BottomIconControllerBase CreateControllerForFeature
        (
            FeatureIcon iconId, 
            IViewContext viewContext,
            IControllerFactory controllerFactory, 
            int iconGlobalPosition)
        {
            // Icons other than the three registered above get null instead of a lock controller.
            if (!_factory.TryGetValue(iconId, out var func))
            {
                return null;
            }
            
            // iconId is passed through to the lambda, but the registered lambdas do not use it.
            return func(iconId, viewContext, controllerFactory, iconGlobalPosition);
        }
    }
}
