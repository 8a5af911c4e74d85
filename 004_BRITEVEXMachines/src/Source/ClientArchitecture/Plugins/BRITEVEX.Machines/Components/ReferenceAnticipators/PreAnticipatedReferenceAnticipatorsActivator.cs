/*
 * Stops a reference anticipator when a reel finishes in a pre-anticipated setup. Stop gathers the
 * active anticipators for the given icon, or for every icon when IconIndex is -1. It removes the
 * first of them on the stopping reel from both the tracking list and the render. It posts the stop
 * state only when that was the last active one.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
	internal class PreAnticipatedReferenceAnticipatorsActivator : ReferenceAnticipatorsActivator
	{
		public PreAnticipatedReferenceAnticipatorsActivator(Dictionary<int, ControlNode> referencedObjects, AnimationNameConvention animationConvention, ReferenceAnticipatorsRenderObject render,
			Vector2D offset) : base(referencedObjects, animationConvention, render, offset)
		{
		}

		public override void Stop(IReelActivatorParameters parameters)
		{
			var activeAnticipators = AnticipatorsByReels.FindAll(info => info.HasValue && (parameters.IconIndex == -1 || info.Value.IconId == parameters.IconIndex));

			var activeAnticipatorsCount = activeAnticipators.Count;
			foreach (var anticipator in activeAnticipators)
			{
				if (anticipator.Value.ReelIndex != parameters.ReelNumber)
					continue;
				AnticipatorsByReels.Remove(anticipator);
				activeAnticipatorsCount--;

				var currentAnticipator = Render.Anticipators.Find(referenceAnticipator =>
					referenceAnticipator.Anticipator == anticipator.Value.Anticipator && referenceAnticipator.Reel == parameters.ReelNumber);

				if (currentAnticipator != null)
				{
					Render.Anticipators.Remove(currentAnticipator);
				}

				// Example: with three active anticipators, stopping one leaves two, so no stop
				// event is sent; the animation stops only when the count reaches zero. In both
				// cases at most one entry is removed per call.
				if (activeAnticipatorsCount != 0)
					break;
				anticipator.Value.Anticipator.Children[0].PostStateMachineEvent(AnimationConvention.GetStopStateName());

				break;
			}
		}
	}
}
