/*
 * Groups the progressive-state infos of one update with flags marking a beginning and a recovery.
 * Infos can be looked up by id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ProgressiveState
{
	public class ProgressiveStatesFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly List<ProgressiveStateFeatureInfo> ProgressiveStateFeatureInfos;
		public readonly bool IsBegin;
		public readonly bool IsRecovery;
		public ProgressiveStatesFeatureModelDto(List<ProgressiveStateFeatureInfo> progressiveStateFeatureInfos, bool isBegin, bool isRecovery)
		{
			ProgressiveStateFeatureInfos = progressiveStateFeatureInfos;
			IsBegin = isBegin;
			IsRecovery = isRecovery;
		}

		/// <summary>
		/// Scans in list order and returns the first info whose Id matches. For duplicate ids the
		/// earlier entry wins, and an unknown id returns null.
		/// </summary>
		public ProgressiveStateFeatureInfo GetProgressiveStateFeatureInfoById(int id)
		{
			ProgressiveStateFeatureInfo res = null;
			for (var i = 0; i < ProgressiveStateFeatureInfos.Count; i++)
			{
				var progressiveStateFeatureInfo = ProgressiveStateFeatureInfos[i];
				if (progressiveStateFeatureInfo.Id == id)
				{
					res = progressiveStateFeatureInfo;
					break;
				}
			}

			return res;
		}
	}
}
