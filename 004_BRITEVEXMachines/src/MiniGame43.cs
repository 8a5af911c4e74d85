/*
 * Runs a pick bonus with monsters. Each server response names a monster by its 1-based number in
 * zIcons and the item the player picked, and that item is recorded against the monster. The
 * monster list and the picked items live in _monsters and _selectedItems. They are filled either
 * at start or by replaying bonus_step_history on restore, and every message is built from them. A
 * pick of an item already taken is ignored. When the bonus reports closed, the monster of the last
 * pick is announced as the winner and the rest as losers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evtero.Ext;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    public class MiniGame43 : MiniGameBase
    {
        /// <summary>
        /// Per-monster state: a 1-based Index, an Amount sent under DRINKVALUE that is learned from
        /// the first response naming the monster, and the items picked for it.
        /// </summary>
        private class MonsterInfo
        {
            public int Index { get; private set; }

            public int Amount;

            public List<int> SelectedIcons { get; private set; }

            public MonsterInfo(int index, int amount, List<int> selectedIcons = null)
            {
                Index = index;
                Amount = amount;
                SelectedIcons = selectedIcons ?? new List<int>();
            }
        }

        /// <summary>
        /// Keys for SetValue on messages, followed by the sound and drink state names stored under
        /// them.
        /// </summary>
        private const string SelectedIndexes = "SELECTEDINDEXES";
        private const string SelectedValues = "SELECTEDVALUES";
        private const string DrinkStates = "DRINKSTATES";
        private const string DrinkValue = "DRINKVALUE";
        private const string MonsterIds = "MONSTERIDS";
        private const string MonsterId = "MONSTERID";
        private const string MonsterIndexes = "MONSTERINDEXES";
        private const string MonsterDrinks = "MONSTERDRINKS";
        private const string WinMonsterId = "WINMONSTERID";
        private const string LoseMonsterIds = "LOSEMONSTERIDS";
        private const string LoseMonsterDrinks = "LOSEMONSTERDRINKS";
        private const string SoundState = "SOUNDSTATE";
        private const string StartState = "start";
        private const string Default = "default";
        private const string FinishFormula = "FinishFormula";
        private const string TotalWinResult = "TotalWinResult";
        private const string WinFormat = "win_{0}";

        /// <summary>
        /// A monster's position in this list is Index - 1, which GetMonsterIndex relies on.
        /// </summary>
        private readonly List<MonsterInfo> _monsters = new List<MonsterInfo>(5);
        /// <summary>
        /// Every picked item across all monsters, checked by OnUserSelection to block repeat picks.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>(); 
        /// <summary>
        /// Set only by CreateRestoreMessages; OnRoundReady uses it to choose the background sound
        /// state.
        /// </summary>
        private bool _isRestore;

        /// <summary>
        /// With values, appends one monster per value, numbered from 1, and sets five list keys to
        /// one shared empty list. Without values, it creates five monsters with amount 0, whose
        /// amounts are filled in later from responses.
        /// </summary>
        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            if (bonusMessage.values != null)
            {
                foreach (var number in bonusMessage.values)
                {
                    _monsters.Add(new MonsterInfo(_monsters.Count + 1, number));
                }
                var list = new List<string>();
                initMessage.SetValue(SelectedIndexes, list);
                initMessage.SetValue(SelectedValues, list);
                initMessage.SetValue(DrinkStates, list);
                initMessage.SetValue(MonsterIds, list);
                initMessage.SetValue(MonsterDrinks, list);
            }
            else
            {
                for (int i = 1; i <= 5; i++)
                {
                    _monsters.Add(new MonsterInfo(i, 0));
                }
            }
            // The pick count is fixed at 17, whatever the response holds.
            initMessage.Picks = 17;
        }

        /// <summary>
        /// Replays the history into _monsters, then flattens the picks monster by monster, not in
        /// history order, into parallel lists of item, Amount and Index. Example: item 7 for
        /// monster 2, then item 3 for monster 1, gives items [3,7] and indexes [1,2]. These lists
        /// replace the values InitializeStartMessage set on the same message.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var nextMessage = new RoundMessage();
            _isRestore = true;
            InitializeStartMessage(nextMessage, bonusMessage);
            int monsterIndex;
            foreach (var item in bonusMessage.bonus_step_history)
            {
                monsterIndex = GetMonsterIndex(item);
                // Only the first step for a monster whose Amount is still 0 sets it, from
                // icons[0].
                if (_monsters[monsterIndex].Amount == 0)
                {
                    _monsters[monsterIndex].Amount = item.icons[0];
                }
                _monsters[monsterIndex].SelectedIcons.Add(item.userSelection);
            }
            var selectedIndexes = new List<string>();
            var monsterIndexes = new List<string>();
            var selectedPicks = new List<int>();
            foreach (var monster in _monsters)
            {
                foreach (var selectedIcon in monster.SelectedIcons)
                {
                    _selectedItems.Add(selectedIcon);
                    selectedIndexes.Add(selectedIcon.ToString(CultureInfo.InvariantCulture));
                    selectedPicks.Add(monster.Amount);
                    monsterIndexes.Add(monster.Index.ToString(CultureInfo.InvariantCulture));
                }
            }
            nextMessage.SetValue(SelectedIndexes, selectedIndexes);
            nextMessage.SetValue(SelectedValues, selectedPicks);
            nextMessage.SetValue(MonsterIndexes, monsterIndexes);
            nextMessage.SetValue(MonsterIds, _monsters.Select(m => m.Index));
            nextMessage.SetValue(MonsterDrinks, _monsters.Select(m => m.SelectedIcons.Count));
            // A monster with no picks gets default; otherwise win_ plus the count, so two picks
            // give win_2.
            nextMessage.SetValue(DrinkStates, _monsters.Select(m => m.SelectedIcons.Count == 0 ? Default : string.Format(WinFormat, m.SelectedIcons.Count)));
            return new NextRoundMessage(1, nextMessage);
        }

        /// <summary>
        /// This is an iterator, so nothing here runs, including recording the pick, until the
        /// caller enumerates it. The drink message comes first. GameState is read after that
        /// message is consumed, and only a closed bonus adds the finish message.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            var index = GetMonsterIndex(bonusMessage);
            _selectedItems.Add(bonusMessage.userSelection);
            _monsters[index].SelectedIcons.Add(bonusMessage.userSelection);
            yield return CreateDrinkMessage(bonusMessage, index);
            if (GameState == BonusState.Closed)
            {
                yield return CreateFinishMessage(index);
            }
        }

        /// <summary>
        /// Called after the pick is added, so the drink count includes it. Amount comes from this
        /// response only the first time the monster is named.
        /// </summary>
        private RoundMessage CreateDrinkMessage(CommonResponse bonusMessage, int monsterIndex)
        {
            var monster = _monsters[monsterIndex];
            var nextMessage = new RoundMessage(MessageResult.SimpleRound)
            {
                SelectionArgs = GetSelectionArgs(bonusMessage.userSelection)
            };
            if (monster.Amount == 0)
            {
                monster.Amount = (int)bonusMessage.amount;
            }
            nextMessage.SetValue(MonsterId, monster.Index);
            nextMessage.SetValue(MonsterDrinks, monster.SelectedIcons.Count);
            nextMessage.SetValue(DrinkValue, monster.Amount);
            return nextMessage;
        }

        /// <summary>
        /// The monster of the closing pick wins, and every other monster is listed as a loser with
        /// its pick count, in list order.
        /// </summary>
        private RoundMessage CreateFinishMessage(int monsterIndex)
        {
            var monster = _monsters[monsterIndex];
            var nextMessage = new RoundMessage(MessageResult.Lose);
            var excluded = _monsters.Where(m => m.Index != monster.Index).ToList();
            nextMessage.SetValue(WinMonsterId, monster.Index);
            nextMessage.SetValue(LoseMonsterIds, excluded.Select(m => m.Index));
            nextMessage.SetValue(LoseMonsterDrinks, excluded.Select(m => m.SelectedIcons.Count));
            return nextMessage;
        }

        /// <summary>
        /// On restore the background sound state is default; otherwise it is start.
        /// </summary>
        private RoundMessage CreateStartSoundMessage(bool isRestore)
        {
            var nextMessage = new RoundMessage(MessageResult.BackgroundSound);
            nextMessage.SetValue(SoundState, isRestore ? Default : StartState);
            return nextMessage;
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var finish = new RoundMessage();
            finish.SetValue(FinishFormula, GetFormula(response));
            finish.SetValue(TotalWinResult, response.totalWin.ToCommaSeparatedStringWithFractional());
            // The closing response needs zIcons, or GetMonsterIndex throws.
            finish.SetValue(MonsterId, _monsters[GetMonsterIndex(response)].Index.ToString(CultureInfo.InvariantCulture));
            return finish;
        }

        protected override void OnRoundReady(RoundReadyEventArgs e)
        {
            // The sound message goes straight to the engine only when round 1 is ready with a
            // Valid result.
            if (e.RoundIndex == 1 && e.RoundContext.Result == MessageResult.Valid)
            {
                MiniGameEngine.ProceedMessage(CreateStartSoundMessage(_isRestore));
            }
        }

        /// <summary>
        /// Turns the 1-based monster number in zIcons[0] into a list position, so "3" gives 2. It
        /// throws the game-43 exception when zIcons is null.
        /// </summary>
        private int GetMonsterIndex(CommonResponse bonusMessage)
        {
            if (bonusMessage.zIcons == null)
            {
                throw new UnexpectedMiniGameResponseException(43, "Monster index is null", bonusMessage);
            }
            return Convert.ToInt32(bonusMessage.zIcons[0]) - 1;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A pick of an item already in _selectedItems is dropped; any other pick goes to the
            // base handling.
            if (!_selectedItems.Contains(e.Index))
            {
                base.OnUserSelection(sender, e);
            }
        }
    }
}
