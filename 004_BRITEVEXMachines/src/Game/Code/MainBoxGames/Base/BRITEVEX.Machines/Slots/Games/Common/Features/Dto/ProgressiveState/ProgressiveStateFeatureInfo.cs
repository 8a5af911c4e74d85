/*
 * Converts server progressive-state records into client info objects. The current record supplies
 * id, progress, size and checkpoints. Only the current progress is taken from the previous record,
 * if one exists. Each server checkpoint becomes a CheckPointInfo with coordinate renamed to
 * ProgressStep.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ProgressiveState
{
	public class ProgressiveStateFeatureInfo
	{
		public readonly int Id;
		public readonly int CurrentProgress;
		public readonly int PreviousProgress;
		public readonly int ProgressiveSize;
		public readonly CheckPointInfo[] CheckPointInfos;

		/// <summary>
		/// The current state must be non-null, since its fields are read unconditionally.
		/// </summary>
		public ProgressiveStateFeatureInfo(NreProgressiveState currentNreProgressiveState, NreProgressiveState previousNreProgressiveState)
		{
			Id = currentNreProgressiveState.id;
			CurrentProgress = currentNreProgressiveState.currentProgress;
			// With no previous state, PreviousProgress keeps its default of 0. For example, a
			// first update with current progress 5 reports a move from 0 to 5.
			if (previousNreProgressiveState != null)
			{
				PreviousProgress = previousNreProgressiveState.currentProgress;
			}
			ProgressiveSize = currentNreProgressiveState.progressiveSize;

			// If the server sends no checkpoints, CheckPointInfos stays null rather than empty. An
			// empty array still produces an empty array.
			if (currentNreProgressiveState.checkpoints != null)
			{
				var checkPointInfos = new List<CheckPointInfo>(currentNreProgressiveState.checkpoints.Length);
				for (var i = 0; i < currentNreProgressiveState.checkpoints.Length; i++)
				{
					checkPointInfos.Add(new CheckPointInfo(currentNreProgressiveState.checkpoints[i]));
				}

				CheckPointInfos = checkPointInfos.ToArray();
			}
		}

	}

	public class CheckPointInfo
	{
		public readonly int ProgressStep;
		public readonly string Value;
		public readonly string WinType;

		public CheckPointInfo(NreCheckpoint nreCheckpoint)
		{
			// The server coordinate becomes ProgressStep; value and win type are kept as the raw
			// strings.
			ProgressStep = nreCheckpoint.coordinate;
			Value = nreCheckpoint.value;
			WinType = nreCheckpoint.winType;
		}
	}
}
