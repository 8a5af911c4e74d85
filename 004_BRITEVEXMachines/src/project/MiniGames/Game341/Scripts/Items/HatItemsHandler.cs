/*
 * Drives the hat reveal animations: it sets a hat's type and value, moves the pick's win object to
 * the chosen hat while the hat plays its win state, and flies coins or dollars from the hat's win
 * pin to their targets. Hats are addressed by selectedIndex, and the win, coin and dollar fly
 * objects by pickIndex, so each pick uses its own set of animation objects. Dim and Static only
 * set values and switch the hat's state.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene;
using Evtero.Scheduler;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class HatItemsHandler
    {
        public readonly HatItem[] HatItems;

        /// <summary>
        /// Every entry starts as true.
        /// </summary>
        public readonly bool[] HatStatus;

        private readonly SceneObject[] _wins;
        private readonly SceneObject[] _dollarPins;
        private readonly SceneObject[] _flyCoins;
        private readonly SceneObject[] _flyDollar;
        private readonly SceneObject _totalWinPin;

        public HatItemsHandler(HatItem[] items, SceneObject[] wins, SceneObject[] dollarPins, SceneObject[] flyCoins, SceneObject[] flyDollar, SceneObject totalWinPin)
        {
            HatItems = items;
            HatStatus = new bool[items.Length];
            for (int i = 0; i < HatStatus.Length; i++)
            {
                HatStatus[i] = true;
            }
            _wins = wins;
            _dollarPins = dollarPins;
            _flyCoins = flyCoins;
            _flyDollar = flyDollar;
            _totalWinPin = totalWinPin;
        }

        /// <summary>
        /// Отображаем выигрыш (любой тип)
        /// </summary>
        public async Task ItemToStateWin(int pickIndex, int selectedIndex, long value, BonusGameCoinType type)
        {
            HatItems[selectedIndex].SetValues(type, value);

            var winObject = _wins[pickIndex];
            var origWinPinPos = winObject.Model.Position;

            // подготовка к перемещению "летающего объекта"
            HatItems[selectedIndex].ItemPinCenter.Model.CalculateWorldParams(HatItems[selectedIndex].ItemPinCenter.SceneParent.Model);
            winObject.Model.Position = winObject.SceneParent.TransformWorldToLocal(HatItems[selectedIndex].ItemPinCenter.Model.WorldPosition);
            winObject.DrawOrder = HatItems[selectedIndex].Item.DrawOrder - 1; // Этот пин ставим на задний план


            winObject.ToState("default");
            // The anim state is started but not awaited. The method waits only for the hat's win
            // state and then puts the win object back at its original position.
            winObject.ToStateAsync("anim");

            await HatItems[selectedIndex].Win(type);

            winObject.Model.Position = origWinPinPos;
        }

        public Task ItemToStateDim(int selectedIndex, long value, BonusGameCoinType type)
        {
            HatItems[selectedIndex].SetValues(type, value);
            return HatItems[selectedIndex].Dim(type);
        }

        public Task ItemToStateStatic(int selectedIndex, long value, BonusGameCoinType type)
        {
            HatItems[selectedIndex].SetValues(type, value);
            return HatItems[selectedIndex].Static(type);
        }

        /// <summary>
        /// Flies the pick's dollar object from the hat's win pin to the pin of the given dollar
        /// group.
        /// </summary>
        public Task FlyDollar(int pickIndex, int selectedIndex, int dollarGroupId)
        {
            return _flyDollar[pickIndex].Flying(HatItems[selectedIndex].WinPinCenter, _dollarPins[dollarGroupId], GetFlyDuration(HatItems[selectedIndex].WinPinCenter, _dollarPins[dollarGroupId]), "default", "anim");
        }

        public Task FlyCoins(int pickIndex, int selectedIndex)
        {
            // Particles are reset before each flight, so a reused coin object starts its effect
            // fresh.
            _flyCoins[pickIndex].ResetParticles();
            return _flyCoins[pickIndex].Flying(HatItems[selectedIndex].WinPinCenter, _totalWinPin, GetFlyDuration(HatItems[selectedIndex].WinPinCenter, _totalWinPin), "default", "anim");
        }

        private int GetFlyDuration(SceneObject @from, SceneObject to)
        {
            var distance = Vector2D.Distance(@from.Model.WorldPosition, to.Model.WorldPosition);

            // Duration is the distance times 1.25, rounded, so a distance of 400 gives 500.
            var dur = (int)System.Math.Round(distance * 1500 / 1200);
            return dur;
        }
    }
}
