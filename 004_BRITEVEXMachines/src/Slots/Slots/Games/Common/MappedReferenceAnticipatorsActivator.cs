/*
 * Wraps the reference anticipators activator so that icon indexes are remapped through a list of
 * key/value pairs before they reach the base class. It also records which original icon indexes
 * have started, and Stop forwards only for icons recorded this way. An icon index of -1 works as a
 * stop-all that clears the record. Every call that maps an index throws if the mapping list is
 * null or empty.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;

namespace BRITEVEX.Machines.Slots.Games.Common 
{
    internal class MappedReferenceAnticipatorsActivator : ReferenceAnticipatorsActivator 
    {
        private readonly List<KeyValuePair<int, int>> _anticipationIconIndexMapping;
        private readonly List<int> _anticipatorIconIndexes;

        public MappedReferenceAnticipatorsActivator(
          List<KeyValuePair<int, int>> anticipationIconIndexMapping, Dictionary<int, ControlNode> referencedObjects, AnimationNameConvention animationConvention, ReferenceAnticipatorsRenderObject render, Vector2D offset)
          : base(referencedObjects, animationConvention, render, offset) 
        {
            _anticipationIconIndexMapping = anticipationIconIndexMapping;
            _anticipatorIconIndexes = new List<int>();
        }

        public override void Stop(IReelActivatorParameters parameters) 
        {
            // An index of -1 clears every tracked icon and still forwards the stop. Any other
            // index is forwarded only if Start recorded it, so a repeated or unmatched Stop is
            // ignored.
            if (parameters.IconIndex == -1) 
            {
                _anticipatorIconIndexes.Clear();
            }
            else
            {
                if (!_anticipatorIconIndexes.Contains(parameters.IconIndex)) 
                {
                    return; 
                }
            }

            // The stored indexes are the original, unmapped ones; removing -1 after the clear
            // changes nothing.
            _anticipatorIconIndexes.Remove(parameters.IconIndex);
            var newParameters = GetReelActivatorParameters(parameters);
            base.Stop(newParameters);
        }

        public override void Start(IReelActivatorParameters parameters) 
        {
            // Duplicates are skipped, so a single Stop releases an icon no matter how often it was
            // started.
            if (!_anticipatorIconIndexes.Contains(parameters.IconIndex))
            {
                _anticipatorIconIndexes.Add(parameters.IconIndex);
            }

            var newParameters = GetReelActivatorParameters(parameters);
            base.Start(newParameters);
        }

        public override float AnimationDuration(IReelActivatorParameters parameters) 
        {
            var newParameters = GetReelActivatorParameters(parameters);
            return base.AnimationDuration(newParameters);
        }

        protected override void DoStopAnticipator(IReelActivatorParameters parameters, ReelAnticipatorInfo? anticipator)
        {
            // Stopping posts the stop state to the anticipator's first child only; when no
            // anticipator is given, nothing happens.
            if (anticipator.HasValue)
            {
                ((ControlNode)anticipator.Value.Anticipator.Children[0]).PostStateMachineEvent(AnimationConvention.GetStopStateName());
            }
        }

        private IReelActivatorParameters GetReelActivatorParameters(IReelActivatorParameters parameters)
        {
            var reelActivatorParameters = parameters;
            var mappedValue = GetMappedAnticipationIconIndex(parameters.IconIndex);
            // The original parameters are reused when the index has no mapping or maps to itself.
            // Otherwise a new parameter object carries the mapped index with the same reel,
            // position and animation number.
            if (mappedValue != parameters.IconIndex) 
            {
                reelActivatorParameters = new ReelActivatorParameters(parameters.ReelNumber, parameters.IconPosition, mappedValue, parameters.AnimationNumber);
            }
            return reelActivatorParameters;
        }

        private int GetMappedAnticipationIconIndex(int iconIndex) 
        {
            if (_anticipationIconIndexMapping == null || _anticipationIconIndexMapping.Count == 0) 
            {
                throw new InvalidOperationException("MappedReferenceAnticipatorsActivator - AnticipationIconIndexMapping can't be null or empty.");
            }

            int iconIndexResult = iconIndex;
            // The first pair with a matching key wins, so with pairs (3, 7) and (3, 9) icon 3 maps
            // to 7. An unlisted icon keeps its own index.
            var anticipationIconMappingIndex = _anticipationIconIndexMapping.FindIndex(pair => pair.Key == iconIndex);
            if (anticipationIconMappingIndex > -1) 
            {
                iconIndexResult = _anticipationIconIndexMapping[anticipationIconMappingIndex].Value;
            }
            return iconIndexResult;
        }
    }
}
