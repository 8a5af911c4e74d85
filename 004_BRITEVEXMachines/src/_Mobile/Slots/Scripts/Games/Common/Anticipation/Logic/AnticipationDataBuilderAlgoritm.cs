/*
 * Turns low-level data, grouped by reel and then by line, into one anticipation event per reel for
 * the single game field named in the config. Each low-level entry is passed through the injected
 * convertor to produce a state. CreateAnticipationEvents then wraps each reel's list of states
 * into an event that carries the field, reel index, anticipator id and priority.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class AnticipationDataBuilderAlgoritm
    {
        private readonly List<GameFieldGeometryModel> _gameFieldsGeometryList;
        private readonly IAnticipationDtoConvertor _convertor;

        public AnticipationDataBuilderAlgoritm(List<GameFieldGeometryModel> gameFieldsGeometryList, IAnticipationDtoConvertor convertor)
        {
            _gameFieldsGeometryList = gameFieldsGeometryList;
            _convertor = convertor;
        }

        public List<AnticipationEvent> GenerateAnticipationReelModel(
            SpinResponseEx spinContext, 
            List<List<LowLevelDto>> lowData,
            AnticipationBaseTypeConfig config)
        {
            var anticipationData = new List<AnticipationEvent>();
            foreach (var gameField in _gameFieldsGeometryList)
            {
                var gameFieldIndex = gameField.GameFieldIndex;
                // Fields other than the configured one are skipped. If none match, an empty list
                // is returned.
                if (gameFieldIndex != config.GameFieldId)
                {
                    continue;
                }
                var reelsAmount = gameField.ReelsAmount;
                var reelsStates = new List<List<AnticipatorState>>();
                // The outer index of lowData is the reel and the inner index is the line. The
                // number of reels here comes from lowData, not from the geometry.
                for (var reelIndex = 0; reelIndex < lowData.Count; reelIndex++)
                {
                    reelsStates.Add(new List<AnticipatorState>());
                    for (var lineIndex = 0; lineIndex < lowData[reelIndex].Count; lineIndex++)
                    {
                        reelsStates[reelIndex].Add(_convertor.Convert(
                            new AnticipationDtoConvertorContext(lowData[reelIndex][lineIndex], config, spinContext)));
                    }
                }

                anticipationData.AddRange(CreateAnticipationEvents(gameFieldIndex, reelsStates, reelsAmount, config));
            }

            return anticipationData;
        }

        protected List<AnticipationEvent> CreateAnticipationEvents(int gameFieldIndex, List<List<AnticipatorState>> reelsStates, int reelsAmount, AnticipationBaseTypeConfig config)
        {
            var anticipationEvents = new List<AnticipationEvent>();

            // Events are counted by the geometry's ReelsAmount. reelsStates[i] throws if lowData
            // has fewer reels, and extra reels in lowData are dropped. For example, ReelsAmount 5
            // with 6 reels of data gives 5 events.
            for (var i = 0; i < reelsAmount; i++)
            {
                var anticipationEvent = new AnticipationEvent();
                anticipationEvent.GameFieldIndex = gameFieldIndex;
                anticipationEvent.ReelIndex = i;
                anticipationEvent.AnticipatorId = config.AnticipatorId;
                anticipationEvent.Priority = config.Priority;
                // The event keeps the reel's list itself, not a copy.
                anticipationEvent.States = reelsStates[i];
            
                anticipationEvents.Add(anticipationEvent);
            }

            return anticipationEvents;
        }
    }
}
