/*
 * Collects anticipation resource configs and game field geometry for anticipator source builders.
 * Each config records an anticipator id, its game field and the reel indexes where that
 * anticipator can act.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder
{
    public class AnticipatorSourceBuilderBase
    {
        protected readonly List<AnticipationResourceConfig> AnticipationResourceConfigs;
        protected IReadOnlyList<GameFieldGeometryModel> GameFieldGeometryModel;

        public AnticipatorSourceBuilderBase()
        {
            AnticipationResourceConfigs = new List<AnticipationResourceConfig>();
        }

        /// <summary>
        /// Stores the caller's list by reference, exposed as read-only.
        /// </summary>
        public void SetGameFieldsGeometry(List<GameFieldGeometryModel> gameFieldGeometryModel)
        {
            GameFieldGeometryModel = gameFieldGeometryModel;
        }

        /// <summary>
        /// Appends without checking for duplicates.
        /// </summary>
        public void AddAnticipatorWithGameFields(int anticipatorId, int gameField, List<int> anticipationReelIndexes)
        {
            AnticipationResourceConfigs.Add(new AnticipationResourceConfig(anticipatorId, gameField, anticipationReelIndexes));
        }

        /// <summary>
        /// Appends to the existing configs rather than replacing them, so calling this twice adds
        /// each config twice.
        /// </summary>
        public void SetAnticipatorConfig(IReadOnlyList<AnticipationBaseTypeConfig> configs)
        {
            foreach (var anticipationConfig in configs)
            {
                AddAnticipatorWithGameFields(anticipationConfig.AnticipatorId, anticipationConfig.GameFieldId, GetAnticipationReelIndexes(anticipationConfig.PossibleIconsAmountPerReels));
            }
        }

        /// <summary>
        /// Keeps the index of every reel whose possible icon amount is non-zero; for example, [0,
        /// 2, 0, 1] gives [1, 3].
        /// </summary>
        private List<int> GetAnticipationReelIndexes(IReadOnlyList<int> possibleIconsAmountPerReels)
        {
            var anticipatorPossibleReelsNumbers = new List<int>();

            for (var i = 0; i < possibleIconsAmountPerReels.Count; i++)
            {
                if (possibleIconsAmountPerReels[i] != 0)
                {
                    anticipatorPossibleReelsNumbers.Add(i);
                }
            }


            return anticipatorPossibleReelsNumbers;
        }
    }
}
