/*
 * Builds the three picker mini-game animations (start, item click and server response) by passing
 * each request to its own injected builder. The constructor rejects any null builder, so the Build
 * methods can call their builders without checking them. Each Build method returns that builder's
 * interval action unchanged. Initialize passes one shared context to all three builders in start,
 * click, response order.
 */
using System;

using Evtero.Actions.Interval;

using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class DefaultPickerMinigameActionSource : IPickerMinigameActionSource
    {
        private readonly IPickerMinigameStartAnimationBuilder _startAnimationBuilder;
        private readonly IPickerMinigameClickAnimationBuilder _clickAnimationBuilder;
        private readonly IPickerMinigameResponseAnimationBuilder _responseAnimationBuilder;
        
        public DefaultPickerMinigameActionSource(
            IPickerMinigameStartAnimationBuilder startAnimationBuilder, 
            IPickerMinigameClickAnimationBuilder clickAnimationBuilder, 
            IPickerMinigameResponseAnimationBuilder responseAnimationBuilder)
        {
            if (startAnimationBuilder == null)
            {
                // The builders are checked in constructor order, so if several are null the first
                // one is the one reported.
                throw new ArgumentNullException(string.Format("Parameter '{0}' can't be null.", "startAnimationBuilder"));
            }
            if (clickAnimationBuilder == null)
            {
                throw new ArgumentNullException(string.Format("Parameter '{0}' can't be null.", "clickAnimationBuilder"));
            }
            if (responseAnimationBuilder == null)
            {
                throw new ArgumentNullException(string.Format("Parameter '{0}' can't be null.", "responseAnimationBuilder"));
            }

            _startAnimationBuilder = startAnimationBuilder;
            _clickAnimationBuilder = clickAnimationBuilder;
            _responseAnimationBuilder = responseAnimationBuilder;
        }
        
        public AbstractIntervalAction BuildStartAnimation(IPickerMinigameViewHolder viewHolder, PickerStartMinigameDto startMinigameDto)
        {
            return _startAnimationBuilder.Build(viewHolder, startMinigameDto);
        }

        public AbstractIntervalAction BuildClickAnimation(
            IPickerMinigameViewHolder viewHolder,
            int selectedItemIndex)
        {
            // The index is passed on without any range check. With
            // EmptyMinigameClickAnimationBuilder the result is an EmptyIntervalAction built with
            // 0, whatever the index is.
            return _clickAnimationBuilder.Build(viewHolder, selectedItemIndex);
        }

        public AbstractIntervalAction BuildResponseAnimation(
            IPickerMinigameViewHolder viewHolder,
            PickerClickMinigameDto clickMinigameDto)
        {
            return _responseAnimationBuilder.Build(viewHolder, clickMinigameDto);
        }
        
        public void Initialize(IPickerMinigameActionInitializeContext context)
        {
            // All three builders receive the same context instance. With a
            // PickerMinigameInitializeContext, they all see the same bet, feature triggers, event
            // dispatcher and promotion provider.
            _startAnimationBuilder.Initialize(context);
            _clickAnimationBuilder.Initialize(context);
            _responseAnimationBuilder.Initialize(context);
        }
    }
}
