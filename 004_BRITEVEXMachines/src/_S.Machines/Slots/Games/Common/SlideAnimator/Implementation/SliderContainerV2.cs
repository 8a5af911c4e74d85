/*
 * Builds, from one scene control node, the slider parts that SlideAnimator works with: the node's
 * state machine, two arrays of text adapters and two state durations. Acceleration/deceleration
 * texts and loop texts are the children whose names match the configured patterns, each wrapped in
 * SliderTextV2 in the order the lookup returns them. Construction throws InvalidOperationException
 * when either group is empty or when either timer state yields a zero duration. A constructed
 * instance therefore always has both groups and nonzero durations.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Ext.Utils;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Configurations;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.AnimationActions.StateMachine;


namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Implementation
{
    /// <summary>
    /// {SeriesAction} Sliders inside another(as children) equal
    ///  SeriesAction
    /// 
    /// {GroupAction} ItemSlider items by scene description.
    ///  GroupAction "accelerate, decelerate"
    /// 
    /// </summary>
    public class SliderContainerV2 : ISliderContainer
    {
        #region constructors

        public SliderContainerV2(ControlNode resource, SliderResourceConfiguration configuration)
        {
            SliderResource = new SliderResourceV2(resource);

            InitializeAceleratingItems(resource, configuration);
            InitializeLoopItems(resource, configuration);
            InitializeStateDurations(resource, configuration);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Integer duration of the configured loop timer state; SlideAnimator delays each loop step
        /// by this value.
        /// </summary>
        public int LoopStateDuration { get; private set; }
        public int AccelerationStateDuration { get; private set; }

        /// <summary>
        /// SlideAnimator writes values into this array at offsets computed from the loop step, so
        /// the lookup order decides which on-screen text receives each value.
        /// </summary>
        public ISliderTxt[] LoopSliderTxt { get; private set; }
        public ISliderResource SliderResource { get; }
        /// <summary>
        /// Stop values are written starting at Length minus twice the per-step item count; for
        /// example, 6 items with 2 per step puts them at positions 2 and 3.
        /// </summary>
        public ISliderTxt[] SliderTxt { get; private set; }

        #endregion properties

        #region methods

        #endregion methods

        private void InitializeLoopItems(ControlNode resource, SliderResourceConfiguration configuration)
        {
            List<MultilineBitmapTextNode> loopSlidingText = resource.GetAllChildByPattern<MultilineBitmapTextNode>(
                                    configuration.LoopItemsTextPattern, 0)
                                          .Select(s => s)
                                          .ToList();

            if (loopSlidingText.Count == 0)
            {
                throw new InvalidOperationException("Items for loop sliding is absent");
            }

            LoopSliderTxt = new ISliderTxt[loopSlidingText.Count];
            for (int i = 0; i < loopSlidingText.Count; i++)
            {
                LoopSliderTxt[i] = new SliderTextV2(loopSlidingText[i]);
            }
        }

        private void InitializeAceleratingItems(ControlNode resource, SliderResourceConfiguration configuration)
        {
            List<MultilineBitmapTextNode> accelerationNode = resource.GetAllChildByPattern<MultilineBitmapTextNode>(
                            configuration.AccelerationItemsStatePattern, 0)
                                  .Select(s => s)
                                  .ToList();

            if (accelerationNode.Count == 0)
            {
                throw new InvalidOperationException("Items for accelleration and deceleration sliding is absent");
            }

            SliderTxt = new ISliderTxt[accelerationNode.Count];
            for (int i = 0; i < accelerationNode.Count; i++)
            {
                SliderTxt[i] = new SliderTextV2(accelerationNode[i]);
            }
        }

        private void InitializeStateDurations(ControlNode resource, SliderResourceConfiguration configuration)
        {
            // Any duration that is zero after the int cast counts as a missing or empty timer
            // state and stops construction.
            LoopStateDuration = (int)resource.FindStateDuration(configuration.TimerLoopState);
            if (LoopStateDuration == 0)
            {
                throw new InvalidOperationException($"State {configuration.TimerLoopState} is absent or empty.");
            }


            AccelerationStateDuration = (int)resource.FindStateDuration(configuration.TimerAccelerationState);
            if (AccelerationStateDuration == 0)
            {
                throw new InvalidOperationException($"State {configuration.TimerAccelerationState} is absent or empty.");
            }
        }
    }
}
