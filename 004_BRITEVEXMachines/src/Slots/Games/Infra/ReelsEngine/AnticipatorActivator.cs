/*
 * Shows and hides per-reel anticipation animations. Start posts the animation's start state to
 * that reel's anticipator, and Stop posts the stop state. Both use a counted switch so that the
 * container and its render targets stay active while any Start remains unmatched. Each animation
 * number also has a cached render icon with its own count, which receives "show" on its first
 * Start and "default" when its last Stop arrives. If the container (or, in the first constructor,
 * the list) is null, the object stays unconfigured, and Start and Stop then do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    internal class AnticipatorActivator : IReelAnimationActivator
    {
        private readonly SceneObject _anticipatorContainer;
        private readonly AnimationNameConvention _nameConvention;
        private readonly List<SceneObject> _anticipators;
        /// <summary>
        /// Per animation number, this holds how many Starts are still active for its render icon.
        /// GetRenderIcon creates each entry at 0.
        /// </summary>
        private readonly Dictionary<int, int> _counters = new Dictionary<int, int>();
        /// <summary>
        /// Null lookups are cached as well, so a missing render icon is searched for only once.
        /// </summary>
        private readonly Dictionary<int, SceneObject> _renderIconsCache = new Dictionary<int, SceneObject>();
        private readonly RenderTargetSceneObject[] _renderTargets;

        /// <summary>
        /// Number of Starts not yet matched by a Stop; the container is visible only while this is
        /// above zero.
        /// </summary>
        private int _switchCounter;

        public AnticipatorActivator(SceneObject anticipatorContainer, List<SceneObject> anticipators,
            AnimationNameConvention nameConvention)
        {
            if (anticipatorContainer == null || anticipators == null)
            {
                return;
            }

            _anticipatorContainer = anticipatorContainer;
            _anticipatorContainer.Visible = false;
            _nameConvention = nameConvention;
            _anticipators = anticipators;
            _renderTargets = PrepareRenderTargets();
        }

        public AnticipatorActivator(SceneObject anticipatorContainer, int columns,
            AnimationNameConvention nameConvention)
        {
            if (anticipatorContainer == null)
            {
                return;
            }

            _anticipatorContainer = anticipatorContainer;
            _anticipatorContainer.Visible = false;
            _nameConvention = nameConvention;
            _anticipators = new List<SceneObject>(columns);

            for (var i = 0; i < columns; i++)
            {
                // A reel without a "reel_i" child gets a null entry, and IsInvalid then skips that
                // reel.
                _anticipators.Add(anticipatorContainer.BFSearch<SceneObject>($"reel_{i}"));
            }

            _renderTargets = PrepareRenderTargets();
        }

        public ReelEngine Engine { get; set; }

        public void Start(IReelActivatorParameters parameters)
        {
            if (IsInvalid(parameters))
            {
                return;
            }

            _anticipators[parameters.ReelNumber].StateMachine.PostEvent(
                new ParamEvent<FastString>(_nameConvention.GetStartStateName(parameters.AnimationNumber)));

            SwitchContainer(true);

            // GetRenderIcon runs before the counter is read, so the counter entry always exists
            // here.
            var renderIcon = GetRenderIcon(parameters.AnimationNumber);
            if (renderIcon != null)
            {
                // Two reels starting animation 3 post "show" once and leave the counter at 2.
                var counter = _counters[parameters.AnimationNumber];
                if (counter == 0)
                {
                    renderIcon.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
                }
                _counters[parameters.AnimationNumber] += 1;
            }
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            if (IsInvalid(parameters))
            {
                return;
            }

            _anticipators[parameters.ReelNumber].StateMachine.PostEvent(
                new ParamEvent<FastString>(_nameConvention.GetStopStateName()));

            SceneObject renderIcon;
            // A Stop for an animation whose icon was never looked up, or was not found, leaves the
            // counters untouched.
            if (_renderIconsCache.TryGetValue(parameters.AnimationNumber, out renderIcon) && renderIcon != null)
            {
                _counters[parameters.AnimationNumber] -= 1;
                var counter = _counters[parameters.AnimationNumber];
                if (counter == 0)
                {
                    renderIcon.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
                }
                else if (counter < 0)
                {
                    // A Stop arriving when the count is already 0 drives it to -1. It is reset to
                    // 0 without posting "default" again.
                    _counters[parameters.AnimationNumber] = 0;
                }
            }

            SwitchContainer(false);
        }

        private bool IsInvalid(IReelActivatorParameters parameters)
        {
            // ReelNumber must be within the anticipator list, since it is indexed directly without
            // a range check.
            return _anticipators == null
                   || _anticipators[parameters.ReelNumber] == null
                   || _anticipators[parameters.ReelNumber].StateMachine == null;
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            Evtero.Actions.AbstractIntervalAction a;

            // Returns 0 when the reel is out of range or has no action named after the start
            // state.
            if (parameters.ReelNumber < _anticipators.Count &&
                _anticipators[parameters.ReelNumber].Actions.TryGetValue(
                    _nameConvention.GetStartStateName(parameters.AnimationNumber), out a))
            {
                return a.Duration;
            }

            return 0;
        }

        private SceneObject GetRenderIcon(int iconNumber)
        {
            SceneObject renderIcon;

            if (_renderIconsCache.TryGetValue(iconNumber, out renderIcon))
            {
                return renderIcon;
            }

            var nameRenderIcon = _nameConvention.GetRenderIconName(iconNumber);
            renderIcon = _anticipatorContainer.BFSearch<SceneObject>(nameRenderIcon);
            _renderIconsCache[iconNumber] = renderIcon;
            _counters[iconNumber] = 0;
            return renderIcon;
        }

        private void SwitchContainer(bool enabled)
        {
            if (enabled)
            {
                // The post-increment means only the change from 0 to 1 shows the container. For
                // example, Start, Start, Stop leaves it visible, and the second Stop hides it.
                if (_switchCounter++ != 0)
                {
                    return;
                }
            }
            else
            {
                // The counter never drops below zero. A Stop with no active Start still re-applies
                // the hidden state.
                if (_switchCounter > 0)
                {
                    _switchCounter--;
                }

                if (_switchCounter != 0)
                {
                    return;
                }
            }

            _anticipatorContainer.Visible = enabled;

            foreach (var r in _renderTargets)
            {
                r.Active = enabled;
            }
        }

        private RenderTargetSceneObject[] PrepareRenderTargets()
        {
            // All render targets under the container start inactive and invisible. SwitchContainer
            // afterwards toggles only their Active flag.
            var result = _anticipatorContainer.FindByType<RenderTargetSceneObject>().ToArray();
            foreach (var r in result)
            {
                r.Active = false;
                r.Visible = false;
            }

            return result;
        }
    }
}
