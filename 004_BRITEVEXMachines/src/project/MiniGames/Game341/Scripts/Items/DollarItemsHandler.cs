/*
 * Runs the dollar side of a pick round in which each pick reveals either a coin or a dollar. Each
 * Process method updates the shared Context counters and returns a Capture snapshot. The caller
 * hands that snapshot to the matching On method or to FlyBallons, so the animations use the counts
 * from that pick. Six dollar items form three groups of one, two and three items. Once a group
 * leaves Visible it never returns to it, and it ends as Win or Loose.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using Evtero.Scheduler;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>
    /// CurrentPickCount counts all picks, coins and dollars together, so the number of coins picked
    /// is the difference between the two fields.
    /// </summary>
    public class DollarItemsHandlerContext
    {
        public int CurrentPickCount;
        public int CurrentDollarsPicked;

        public DollarItemsHandlerContext(int currentPickCount, int currentDollarPicked)
        {
            CurrentPickCount = currentPickCount;
            CurrentDollarsPicked = currentDollarPicked;
        }

        /// <summary>
        /// Returns a copy, so later increments on the live Context do not change a snapshot already
        /// handed to a handler.
        /// </summary>
        public DollarItemsHandlerContext Capture()
        {
            return new DollarItemsHandlerContext(CurrentPickCount, CurrentDollarsPicked);
        }
    }

    public class DollarItemsHandler
    {
        private enum DollarVisibleState
        {
            Visible,
            Win,
            Loose
        }

        private readonly DollarItem[] _dollarItems;
        /// <summary>
        /// One entry per dollar group, indexed 0 to 2 like the GroupNumber values set in
        /// InitDollarItemGroups.
        /// </summary>
        private readonly DollarVisibleState[] _dollarGroupState = new DollarVisibleState[3];
        private readonly SceneObject[] _dollarPins;
        private readonly SceneObject[] _txtDollars;
        private readonly SceneObject _flyBalloons;
        private readonly SceneObject _totalwinPinCenter;

        public DollarItemsHandlerContext Context;

        public int MaxPickCount;

        private int MinDollarGroup;
        private int MaxDollarGroup = 2;

        public DollarItemsHandler(DollarItem[] items, SceneObject[] pins, SceneObject[] txts, SceneObject flyBalloons, SceneObject totalWinPin, int maxPickCount)
        {
            _dollarItems = items;
            _dollarPins = pins;
            _txtDollars = txts;
            _flyBalloons = flyBalloons;
            _totalwinPinCenter = totalWinPin;

            Context = new DollarItemsHandlerContext(0, 0);

            MaxPickCount = maxPickCount;

            InitDollarItemGroups();
        }

        /// <summary>
        /// winnings must hold at least as many values as there are text objects; entry i is shown
        /// on text i, which belongs to group i.
        /// </summary>
        public void SetWinnings(int[] winnings)
        {
            for (var i = 0; i < _txtDollars.Length; i++)
            {
                _txtDollars[i].ChangeText(winnings[i]);
            }
        }

        /// <summary>
        /// A coin pick raises only the total pick count.
        /// </summary>
        public DollarItemsHandlerContext ProcessCoinOpened()
        {
            Context.CurrentPickCount++;
            return Context.Capture();
        }

        public async Task OnCoinsOpened(DollarItemsHandlerContext currentContext)
        {
            var allowedGroups = new List<int>(); // Группы, выигрыши в которых станут недоступны после этой выборки монет
            var coinsLeft = MaxPickCount - (currentContext.CurrentPickCount - currentContext.CurrentDollarsPicked); // Сколько монет останется доступных для выбора
            // A Visible group i is lost when i is not below the remaining coin count. Example:
            // MaxPickCount 3 with two coin picks and no dollars gives coinsLeft 1, so groups 1 and
            // 2 are lost and group 0 stays visible.
            for (var i = 0; i < _dollarGroupState.Length; i++)
            {
                if (i >= coinsLeft && _dollarGroupState[i] == DollarVisibleState.Visible)
                {
                    allowedGroups.Add(i);
                }
            }
            if (allowedGroups.Count > 0)
            {
                foreach (var group in allowedGroups)
                {
                    // The old state is passed before it is overwritten, so LooseGroup can pick the
                    // matching text animation.
                    LooseGroup(group, _dollarGroupState[group]);
                    _dollarGroupState[group] = DollarVisibleState.Loose;
                }
            }
        }

        /// <summary>
        /// A dollar pick raises both counters, so the coin count derived from them is unchanged.
        /// </summary>
        public DollarItemsHandlerContext ProcessDollarOpened()
        {
            Context.CurrentPickCount++;
            Context.CurrentDollarsPicked++;
            return Context.Capture();
        }

        public async Task OnDollarsOpened(DollarItemsHandlerContext currentContext)
        {
            var groupId = 0;

            // Выбираем выигрышную группу
            for (groupId = 0; groupId < currentContext.CurrentDollarsPicked; groupId++)
            {
                // Example: after the second dollar pick CurrentDollarsPicked is 2, so group 0 is
                // lost unless it already was, and group 1 wins.
                if (groupId != currentContext.CurrentDollarsPicked - 1)
                {

                    if (_dollarGroupState[groupId] != DollarVisibleState.Loose)
                    {
                        LooseGroup(groupId, _dollarGroupState[groupId]);
                        _dollarGroupState[groupId] = DollarVisibleState.Loose;
                    }
                }
                else
                {
                    WinGroup(groupId);
                    _dollarGroupState[groupId] = DollarVisibleState.Win;
                }
            }
        }

        /// <summary>
        /// Plays the lose state on every dollar in the group and, unless the group was already
        /// Loose, hides its winnings text. It is async void, so callers continue at once without
        /// waiting for these animations.
        /// </summary>
        private async void LooseGroup(int groupId, DollarVisibleState fromState)
        {
            var winList = new List<Task>();
            foreach (var dollarItem in _dollarItems)
            {
                if (dollarItem.GroupNumber == groupId)
                {
                    winList.Add(dollarItem.Lose());
                }
            }

            if (DollarVisibleState.Loose != fromState)
            {
                winList.Add(HideWinningText(groupId, fromState));
            }

            await Task.WhenAll(winList);
        }

        private async void WinGroup(int groupId)
        {
            var winList = new List<Task>();
            foreach (var dollarItem in _dollarItems)
            {
                if (dollarItem.GroupNumber == groupId)
                {
                    winList.Add(dollarItem.Win());
                }
            }

            winList.Add(ShowWinningText(groupId));

            await Task.WhenAll(winList);
        }

        private Task HideWinningText(int groupId, DollarVisibleState fromState)
        {
            // A text hidden while still Visible uses anim_1, and one hidden after a win uses
            // anim_2.
            var curState = (fromState == DollarVisibleState.Visible) ? string.Format("anim_{0}", 1) : string.Format("anim_{0}", 2);
            return _txtDollars[groupId].ToStateAsync(curState);
        }

        private Task ShowWinningText(int groupId)
        {
            // anim_0 shows the group's winnings text.
            var curState = string.Format("anim_{0}", 0);
            return _txtDollars[groupId].ToStateAsync(curState);
        }

        /// <summary>
        /// Flies the balloons from the pin of the group matching the latest dollar count to the
        /// total win pin. It returns null when no dollar has been picked.
        /// </summary>
        public Task FlyBallons(DollarItemsHandlerContext currentContext)
        {
            Task flyTask = null;
            if (currentContext.CurrentDollarsPicked > 0)
            {
                _flyBalloons.ResetParticles();
                flyTask = _flyBalloons.Flying(_dollarPins[currentContext.CurrentDollarsPicked - 1], _totalwinPinCenter, GetFlyDuration(currentContext.CurrentDollarsPicked), "default", "anim");
            }
            return flyTask;
        }

        /// <summary>
        /// Needs at least six dollar items: item 0 is group 0, items 1 and 2 are group 1, and items
        /// 3 to 5 are group 2.
        /// </summary>
        private void InitDollarItemGroups()
        {
            _dollarItems[0].GroupNumber = 0;
            _dollarItems[1].GroupNumber = 1;
            _dollarItems[2].GroupNumber = 1;
            _dollarItems[3].GroupNumber = 2;
            _dollarItems[4].GroupNumber = 2;
            _dollarItems[5].GroupNumber = 2;

            for (var i = 0; i < _dollarGroupState.Length; i++)
            {
                _dollarGroupState[i] = DollarVisibleState.Visible;
            }
        }

        private int GetFlyDuration(int currentDollarsPicked)
        {
            // Flight time grows with distance at 2.5 per unit, rounded, so a distance of 400 gives
            // 1000.
            var distance = Vector2D.Distance(_dollarPins[currentDollarsPicked - 1].Model.WorldPosition, _totalwinPinCenter.Model.WorldPosition);

            return (int) System.Math.Round(distance * 2500/1000);
        }
    }
}
