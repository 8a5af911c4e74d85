/*
 * Sets the icon draw order for Game 336. The icon scene object gets a composite comparer with
 * WizardIconsComparer listed first. That comparer orders gift-type icons and symbol 14 after all
 * other icons, and sorts the rest by Y position. A second comparer groups icon ids into two batch
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evtero;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animation;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds.Animation;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Rendering.Deferring;
using BRITEVEX.Machines.Slots.Components.Rendering.Sorting;
using BRITEVEX.Machines.Slots.Components.Rendering.Stencil;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    class WizardOfLuckIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public WizardOfLuckIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            // The two arrays are the id groups handed to GroupedByBatchIconComparer.
            return new IconsSceneObject(_game)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new WizardIconsComparer(),
                    new GroupedByBatchIconComparer(
                        new [] {0, 1, 2, 
                               8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 
                              23, 24, 25, 26, 27},
                        new[] {3, 4, 5, 6, 7, 
                              18, 19, 20, 21, 22}
                              ))
            };
        }
        
        private class WizardIconsComparer : IComparer<IconsInfo>
        {
            /// <summary>
            /// Symbol id ordered the same way as a gift type.
            /// </summary>
            private const int TransitionWizardSymbolId = 14;

            private readonly Type _giftType;
            
            public WizardIconsComparer()
            {
                _giftType = typeof (WizardOfLuckConstants.WizardGiftType);
            }

            public int Compare(IconsInfo x, IconsInfo y)
            {
                // Wizard icons (gift types or id 14) compare equal to each other and greater than
                // any other icon, so a sort places them last. For example, x a gift and y a
                // regular icon gives 1.
                if (_giftType.IsEnumDefined(x.Id) || x.Id == TransitionWizardSymbolId)
                {
                    return (_giftType.IsEnumDefined(y.Id) || y.Id == TransitionWizardSymbolId) ? 0 : 1;
                }
                
                // Here x is not a wizard icon, so a wizard y makes x sort earlier.
                if (_giftType.IsEnumDefined(y.Id) || y.Id == TransitionWizardSymbolId)
                {
                    return -1;
                }
                
                // Neither icon is a wizard icon, so they are ordered ascending by Y: the smaller Y
                // sorts first.
                return x.Position.Y.CompareTo(y.Position.Y);
            }
        }
    }
}
