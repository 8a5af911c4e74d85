/*
 * Extends the expanding-wilds icon model with one shared wizard gift icon. The constructor records
 * the wizard object's position and takes its "wizard" child out of that child's parent. It places
 * the child inside a new holder object that carries named actions and stores the holder.
 * GetIconInternal then returns this single holder for animated requests whose icon index is a
 * gift-type value.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using Evtero.Collections;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    class WizardOfLuckIconModel : ExpandingWildsIconModel
    {
        private readonly SceneObject _icons;
        /// <summary>
        /// The wizard model's position at construction time, later added to the reparented gift
        /// icon's position.
        /// </summary>
        public readonly Vector2D WizardOffset;


        public WizardOfLuckIconModel(
            SceneObject icons, SceneObject soundsScene, SceneObject wizard,
            IExpandingWildNameConvention nameConvention, FastString animationName,
            IEnumerable<int> wilds, int rowCount)
            : base(icons, soundsScene, nameConvention, animationName, wilds, rowCount)
        {
            _icons = icons;
            WizardOffset = wizard.Model.Position;
            
            CollectGiftIconActions(wizard.FindById<SceneObject>("wizard"));   
        }

        /// <summary>
        /// Moves giftIcon from its parent into a new holder and maps action names to giftIcon's
        /// parallel actions. Each local holds the action of a different name than its own: laugh
        /// holds "star" and idle holds "laugh".
        /// </summary>
        private void CollectGiftIconActions(SceneObject giftIcon)
        {
            var wizardSceneObject = new ReferenceModelSceneObject(giftIcon.Game, null);
            
            var oldIconParent = giftIcon.SceneParent;
            // The "static" event is posted before the icon is detached from its old parent.
            giftIcon.PostStateMachineEvent("static");
            oldIconParent.RemoveChild(giftIcon, ComponentRemoveMode.KillOnRemove);
            wizardSceneObject.AddChild(giftIcon);

            var laugh = giftIcon.CollectParallelAction("star");
            var idle = giftIcon.CollectParallelAction("laugh");
            var disappear = giftIcon.CollectParallelAction("disappear");
            var @static = giftIcon.CollectParallelAction("static");
            
            // The unnamed action only waits, for 0.55 of the star plus laugh durations. For
            // example, 2s and 1s give 1.65s.
            wizardSceneObject.Actions.Add("", new EmptyAction().WithDuration((laugh.Duration + idle.Duration) * 0.55f));
            wizardSceneObject.Actions.Add("star", laugh);
            wizardSceneObject.Actions.Add("static", new RepeatAction(@static));
            wizardSceneObject.Actions.Add("laugh", idle);
            wizardSceneObject.Actions.Add("laugh_repeat", new RepeatAction(idle));
            wizardSceneObject.Actions.Add("disappear", disappear);
            
            _icons.AddChild(wizardSceneObject);

            ((SceneObject)(object)wizardSceneObject.Components.All[0]).Model.Position += WizardOffset;

            // Assigned from the constructor, so _giftIcon is already set before any
            // GetIconInternal call.
            _giftIcon = wizardSceneObject;
        }

        private SceneObject _giftIcon;

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Only animated requests for an index defined in WizardGiftType get the gift holder,
            // and the same instance comes back for every reel and position. Non-animated requests
            // and other indexes go to the base lookup.
            if (animated && Enum.IsDefined(typeof(WizardOfLuckConstants.WizardGiftType), iconIndex))
            {
                return _giftIcon;
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
