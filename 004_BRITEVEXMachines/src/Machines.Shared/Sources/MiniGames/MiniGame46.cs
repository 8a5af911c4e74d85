/*
 * Runs a four-road pick game on a 16-cell board in which each picked cell moves one road forward.
 * The road values from the start response map each revealed icon, or the final amount, to a
 * 1-based road number. _pickedIcons records the cells picked per road and is filled by restore
 * history and by each live pick. GetMessage reads that record before adding the new pick. On the
 * closing pick the code reports which cells were never picked and which roads were only
 * part-advanced.
 */
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using Feature = MinigameEngine.Infrastructure.Messaging.Feature;

namespace BRITEVEX.Machines.MiniGames
{
    class MiniGame46 : MiniGameBase
    {
        // ReSharper disable InconsistentNaming
        const string ANIMAL_IND = "ANIMALIND";
        /// <summary>
        /// These keys name values set on outgoing messages.
        /// </summary>
        const string ROAD_STATE = "ROADSTATE";
        const string SAME_ICONS = "SAMEICONS";
        const string DIMMED_BTNS = "DIMMEDBTNS";
        const string DIMMED_IMGS = "DIMMEDIMGS";
        const string CONTAINER = "CONTAINER";
        const string LOSECNT = "LOSECNT";
        // ReSharper restore InconsistentNaming
       
        private List<int> _roadsAndValues;
        /// <summary>
        /// One list of picked cell indexes per road. The capacity of 3 is only an initial size, and
        /// more picks can be added.
        /// </summary>
        private List<List<int>> _pickedIcons = Enumerable.Range(0, 4).Select(_ => new List<int>(3)).ToList();
        private int animalInd;

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            initMessage.SetValue("ROADNUM", Enumerable.Range(1, 4).ToArray());
            // Keeps the road values for the later icon-to-road lookups by IndexOf.
            initMessage.SetValue("ROADVALUE", _roadsAndValues = bonusMessage.values.ToList());
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Set after the base call, so the 15 picks replace any value the base set.
            initMessage.Picks = 15;
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var iniMessage = new RoundMessage();
            var restoreMessage = new RoundMessage(MessageResult.Nothing);
            InitializeStartMessage(iniMessage, bonusMessage);
            if (bonusMessage.bonus_step_history.Length == 0)
                return new MinigameEngine.Core.Messaging.NextRoundMessage(1, iniMessage);

            var indexes = new List<int>();
            var restoredValues = new List<int>();
            foreach (var data in bonusMessage.bonus_step_history)
            {
                indexes.Add(data.userSelection);
                // A history step's first icon is assumed to be one of the road values. Its index
                // there gives the 0-based road.
                var ind = _roadsAndValues.IndexOf(data.icons[0]);
                restoredValues.Add(ind + 1);
                _pickedIcons[ind].Add(data.userSelection);
            }
            restoreMessage.SetValue("RECOVERED_INDEXES", indexes);
            restoreMessage.SetValue("RECOVERED_VALUES", restoredValues);
            // A road counts as active once it has at least one pick.
            var activeRoads = Enumerable.Range(0, 4).Where(ind => _pickedIcons[ind].Count > 0).ToList(); // list of indexes
            restoreMessage.SetValue("ANIMAL_INDEXES", activeRoads.Select(p=>p+1).ToList());
            // A road's state is its pick count minus one. For example, picks [3, 7] on road 2
            // report state 1.
            restoreMessage.SetValue("RECOVERED_ROADSTATES", activeRoads.Select(road => _pickedIcons[road].Count - 1).ToList());
            RestoreMessages.Add(restoreMessage);
            return new MinigameEngine.Core.Messaging.NextRoundMessage(1, iniMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
        {
            // Passing false makes SAME_ICONS carry the road's earlier picks rather than just the
            // current one.
            var message = GetMessage(response, false);
            if (GameState != BonusState.Closed)
            {
                yield return message;
                yield break;
            }
            // GetMessage has already recorded the final pick, so it is counted below as picked.
            message.Result = MessageResult.Win;

            yield return message;
            var alreadyPicked = new List<int>();
            foreach (var road in _pickedIcons)
            {
                foreach (var ind in road)
                {
                    alreadyPicked.Add(ind);
                }
            }
            // Board cells 0 to 15 that no road has claimed.
            var freeCells = Enumerable.Range(0, 16).Where(ind => !alreadyPicked.Contains(ind)).ToList();
            var alreadyPickedImages = freeCells.Select(ind=>response.icons[ind]).ToList();
            // Roads with one to three picks. Untouched roads and roads with four or more picks are
            // left out.
            var sameRoudsIndexes = Enumerable.Range(0, 4).Where(ind=>_pickedIcons[ind].Count>0 && _pickedIcons[ind].Count<4).ToList();

            var commonRoundMessage = new RoundMessage(MessageResult.BonusComplete);
           
            commonRoundMessage.SetValue(DIMMED_BTNS, freeCells);
            commonRoundMessage.SetValue(DIMMED_IMGS, alreadyPickedImages);
            commonRoundMessage.SetValue(CONTAINER, sameRoudsIndexes.Select(p=>p+1).ToList()); //active roudns
            // Example: pick counts [2, 0, 4, 1] give CONTAINER [1, 4] and LOSECNT [1, 0].
            commonRoundMessage.SetValue(LOSECNT, sameRoudsIndexes.Select(road => _pickedIcons[road].Count - 1).ToList()); // road statuses
            
            yield return commonRoundMessage;
        }

        RoundMessage GetMessage(CommonResponse response, bool isRestore = true)
        {
            var message = new RoundMessage
            {
                Result = MessageResult.Continue,
                Picks = 5,
                SelectionArgs = GetSelectionArgs(response.userSelection)}
                ;
            // During play the road comes from the revealed icon. On the closing pick it comes from
            // the win amount.
            if (GameState != BonusState.Closed)
                animalInd = _roadsAndValues.IndexOf(response.icons.First()) + 1;
            else
                animalInd = _roadsAndValues.IndexOf((int) response.amount) + 1;
            message.SetValue(ANIMAL_IND, animalInd);
            // The pick count before this pick, because the selection is added only after these
            // values are set.
            message.SetValue(ROAD_STATE, _pickedIcons[animalInd - 1].Count);
            message.SetValue(SAME_ICONS,
                isRestore
                    ? new List<int> {response.userSelection}
                    : _pickedIcons[animalInd - 1].GetRange(0, _pickedIcons[animalInd - 1].Count));


            _pickedIcons[animalInd - 1].Add(response.userSelection);
            return message;
        }
    }
}
