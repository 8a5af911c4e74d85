/*
 * Binds an anticipator id to a game field and the reel indexes it covers. The parameterless
 * constructor gives ids 0 and an empty list. The other constructor stores the given list itself,
 * so the caller and AnticipationReelIndexes share one mutable list.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data
{
    using System.Collections.Generic;

    public class AnticipationResourceConfig
    {
        private readonly int _anticipatorId;
        private readonly int _gameFieldId;
        private readonly List<int> _anticipationReelIndexes;

        public int AnticipatorId
        {
            get { return _anticipatorId; }
        }

        public int GameFieldId
        {
            get { return _gameFieldId; }
        }

        public List<int> AnticipationReelIndexes
        {
            get { return _anticipationReelIndexes; }
        }

        public AnticipationResourceConfig()
        {
            _anticipationReelIndexes = new List<int>();
        }

        public AnticipationResourceConfig(int anticipatorId, int gameFieldId, List<int> anticipationReelIndexes)
        {
            _anticipatorId = anticipatorId;
            _gameFieldId = gameFieldId;
            _anticipationReelIndexes = anticipationReelIndexes;
        }
    }
}
