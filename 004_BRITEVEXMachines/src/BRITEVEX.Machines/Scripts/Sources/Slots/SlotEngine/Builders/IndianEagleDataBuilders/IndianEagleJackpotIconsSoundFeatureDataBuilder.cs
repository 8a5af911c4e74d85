/*
 * Art builder that gives each of five reels a sound id from the order in which icon 3 lands on its
 * line. CalculateModelDto walks the reels left to right and counts, per line, how many such icons
 * have appeared so far. Build copies those counts into SoundId0 to SoundId4 and leaves -1 for
 * reels without a counted icon.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders.IndianEagleDataBuilders
{
    public class IndianEagleJackpotIconsSoundFeatureDataBuilder : IArtBuilder
    {
        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            // Every reel key starts at -1, so the message always carries five entries.
            var soundIds = new Dictionary<string, object>
                                {
                                    { "SoundId0", -1 },
                                    { "SoundId1", -1 },
                                    { "SoundId2", -1 },
                                    { "SoundId3", -1 },
                                    { "SoundId4", -1 }
                                };

            var reelToSoundIdDic = CalculateModelDto(response);
            // With no counted icons, the defaults are returned unchanged.
            if (reelToSoundIdDic.Count == 0)
                return new Message(soundIds);

            foreach (var reelSoundIdPair in reelToSoundIdDic)
            {
                // Result keys are reel indices 0 to 4, matching the SoundId suffixes.
                soundIds[$"SoundId{reelSoundIdPair.Key}"] = reelSoundIdPair.Value;
            }

            return new Message(soundIds);
        }

        public void OnInitialize(StartGameResponseEx startGameResponse) { }

        public ReadOnlyDictionary<int, int> CalculateModelDto(SpinResponseEx spinResponse)
        {
            // Only line indices 0, 1 and 2 are counted; each counter starts at -1, so the first
            // icon on a line yields 0.
            var iconsInLineCount =
                new Dictionary<int, int>
                {
                    { 0, -1 },
                    { 1, -1 },
                    { 2, -1 }
                };

            var result = new Dictionary<int, int>();
            // A single field of five reels fixes the range of reels scanned.
            var geometries = new List<GameFieldGeometryModel>
                             {
                                 new GameFieldGeometryModel
                                 {
                                     GameFieldIndex = 0,
                                     ReelsAmount = 5
                                 }
                             };

            for (int reelIndex = 0; reelIndex < geometries[0].ReelsAmount; reelIndex++)
            {
                // Only the first matching icon on each reel is considered, so a reel adds at most
                // one entry.
                var iconPosition = spinResponse.Icons.FirstOrDefault(reelPosition =>
                                                                     reelPosition.ReelIndex == reelIndex &&
                                                                     reelPosition.IconId == 3);
                if (iconPosition != null && iconsInLineCount.ContainsKey(iconPosition.LineIndex))
                {
                    var countOnLine = iconsInLineCount[iconPosition.LineIndex];
                    countOnLine++;
                    result.Add(reelIndex, countOnLine);
                    iconsInLineCount[iconPosition.LineIndex] = countOnLine;
                }
            }

            return new ReadOnlyDictionary<int, int>(result);
        }
    }
}
