using System.Collections.Generic;

using ReelsEngine.BaseGame.Components.LoaderActions;

using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates
{
    public class ProgressiveStatesFeatureDto
    {
        /// <summary>
        /// Информация фичи для всех ProgressiveState.
        /// </summary>
        public readonly ProgressiveStateFeatureInfo[] ProgressiveStateFeatureInfos;

        public ProgressiveStatesFeatureDto(ProgressiveStateFeatureInfo[] progressiveStateFeatureInfos)
        {
            ProgressiveStateFeatureInfos = progressiveStateFeatureInfos;
        }
    }

    
    public class ProgressiveStateFeatureInfo
    {
        /// <summary>
        /// Id ProgressiveState
        /// </summary>
        public readonly int Id;
        /// <summary>
        /// Текущий прогресс ProgressiveState.
        /// </summary>
        public readonly int CurrentProgress;
        /// <summary>
        /// Размер ProgressiveState.
        /// </summary>
        public readonly int ProgressiveSize;
        /// <summary>
        /// Информация о чекпоинтах ProgressiveState.
        /// </summary>
        public readonly CheckPointInfo[] CheckPointInfos;

        public ProgressiveStateFeatureInfo(NreProgressiveState nreProgressiveState)
        {
            Id = nreProgressiveState.id;
            CurrentProgress = nreProgressiveState.currentProgress;
            ProgressiveSize = nreProgressiveState.progressiveSize;
            CheckPointInfos = GetCheckpointInfos(nreProgressiveState.checkpoints);
        }

        private CheckPointInfo[] GetCheckpointInfos(NreCheckpoint[] checkpoints)
        {
            if (checkpoints != null)
            {
                var checkPoints = new List<CheckPointInfo>(checkpoints.Length);

                for (var i = 0; i < checkpoints.Length; i++)
                {
                    checkPoints.Add(new CheckPointInfo(checkpoints[i]));
                }
                
                return checkPoints.ToArray();
            }

            return null;
        }

        public ProgressiveStateFeatureInfo(int id, int currentProgress, int progressiveSize, NreProgressiveState nreProgressiveState)
        {
            Id = id;
            CurrentProgress = currentProgress;
            ProgressiveSize = progressiveSize;
            CheckPointInfos = GetCheckpointInfos(nreProgressiveState.checkpoints);
        }
    }

    /// <summary>
    /// Информация о чеккпоинте в ProgressiveState.
    /// </summary>
    public class CheckPointInfo
    {
        /// <summary>
        /// Количество ProgressiveStep, на котором этот чекпоинт. То есть в каком мы находимся из возможных ProgressiveStep, которые задаются размерами ProgressiveState и количеством его ProgressiveStep.
        /// </summary>
        public readonly int ProgressStep;
        /// <summary>
        /// Значение в деньгах, если это WinType.Amount
        /// </summary>
        public readonly string Value;
        /// <summary>
        /// Тип выигрыша. То есть если это виган в фриспинах, то это FreeSpins, если деньгами, то это Amount и тд.
        /// </summary>
        public readonly string WinType;

        public CheckPointInfo(NreCheckpoint nreCheckpoint)
        {
            ProgressStep = nreCheckpoint.coordinate;
            Value = nreCheckpoint.value;
            WinType = nreCheckpoint.winType;
        }
    }
}
