/*
 * Drives a 24-position pick game: server responses become round messages, and a restored session
 * is rebuilt into a request plus a restore message. _pressedButtons is filled by
 * InitializeStartMessage and each converted response. OnUserSelection uses it to ignore repeat
 * picks, and CreateFinishMessage uses it to reveal only untouched positions. Fly results found on
 * restore are queued in _iconsToChangeDrawOrder and capped once the first round's scene loads.
 * That same load sets _maxButtonDrawOrder, from which each newly revealed fly takes a rising draw
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Utils;
using Evtero;
using Evtero.Ext;
using MinigameEngine;
using Evtero.Scene;


namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame290 : MiniGameBase
    {
        
        #region Constants
        /// <summary>
        /// Keys read from CommonResponse.additionalValues on restore (KeyIcons, KeyChoices) or
        /// written as message values; ItemTemplate builds the scene id of a button from its index.
        /// </summary>
        private const string KeyIcons = "RESTORE_ICONS";
        private const string KeyChoices = "RESTORE_CHOISES";
        private const string TotalWin = "TOTALWIN";
        private const string IconText = "ICONTEXT";
        private const string Multiplayer = "MULTIPLAYER";
        private const string MaxLevel = "MAXLEVEL";
        private const string DrawOrder = "DRAWORDER";
        private const string AllIds = "ALLIDS";
        private const string ItemTemplate = "item_{0}";

        private const Int32 ButtonsCount = 24;
        private readonly List<int> _iconsToChangeDrawOrder = new List<int>();
        /// <summary>
        /// Negative icon values the server sends in place of a point amount; any other value is
        /// handled as points.
        /// </summary>
        private enum ServerWinFlag
        {
            PinkFly = -1,
            GreenFly = -2
        }
        #endregion

        #region Variables
        /// <summary>
        /// Positions already opened, restored from KeyChoices and appended per response; repeats
        /// are kept out by OnUserSelection, not here.
        /// </summary>
        private List<Int32> _pressedButtons = new List<int>();
        /// <summary>
        /// Next draw order for a revealed fly; set from the scene on the first round load and
        /// post-incremented by each fly response.
        /// </summary>
        private Int32 _maxButtonDrawOrder;
        #endregion

        #region Overrides of MiniGameBase

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // Picks is fixed at 24; the choices entry, when present, must be an object[] whose
            // elements each convert to int.
            initMessage.Picks = ButtonsCount;
            _pressedButtons = bonusMessage.additionalValues.ContainsKey(KeyChoices)
                                   ? (bonusMessage.additionalValues[KeyChoices] as object[]).Select(Convert.ToInt32).ToList()
                                   : new List<int>();
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            var message = new RoundMessage
                {
                    Result = MessageResult.RestoreGame,
                    SetPicksManually = true
                };
           
            // Also resets _pressedButtons from KeyChoices, so restored picks are blocked in
            // OnUserSelection.
            InitializeStartMessage(message, bonusMessage);
            
            // Pairs each chosen position with the icon value at the same index in KeyIcons. For
            // example, choices [5, 9] and icons [120, -2] give (5,120) and (9,-2), making position
            // 9 a green fly. The icons list needs at least as many entries as choices.
            var choices = (bonusMessage.additionalValues.ContainsKey(KeyChoices)
                               ? (bonusMessage.additionalValues[KeyChoices] as object[]).Select(Convert.ToInt32).ToList()
                               : new List<int>()).Select((id, index) => new
                                                                            {
                                                                                Id = id,
                                                                                Number = (bonusMessage.additionalValues.ContainsKey(KeyIcons) ? 
                                                                                                 (bonusMessage.additionalValues[KeyIcons] as object[]).Select(Convert.ToInt32).ToList() : 
                                                                                                 new List<int>())
                                                                                    [index]
                                                                            }).ToList();
            var redIds = choices.Where(p => p.Number == (Int32)ServerWinFlag.PinkFly).Select(p => p.Id).ToList();
            var greenIds = choices.Where(p => p.Number == (Int32)ServerWinFlag.GreenFly).Select(p => p.Id).ToList();

            // Fly positions are queued so OnRoundLoaded can cap their draw order once the scene
            // exists.
            _iconsToChangeDrawOrder.AddRange(redIds);
            _iconsToChangeDrawOrder.AddRange(greenIds);

            var allIds = new List<string>();

            for (var i = 0; i < ButtonsCount; i++)
            {
                allIds.Add(String.Format(ItemTemplate, i));
            }
            
            message.SetValue(AllIds, allIds);
            message.SetValue("SELECTEDGREEN", greenIds);
            // ALLWINIDS holds every restored choice, including one with value 0, which falls in
            // none of the selected lists.
            message.SetValue("ALLWINIDS", choices.Select(p=>p.Id).ToList());
            message.SetValue("SELECTEDGREEN", greenIds);
            message.SetValue("SELECTEDRED", redIds);
            // Ids and numbers use the same filter, so the two lists stay index-aligned.
            message.SetValue("SELECTEDORDINARYID", choices.Where(p => p.Number > 0).Select(p => p.Id).ToList());
            message.SetValue("SELECTEDORDINARYNUMBERS", choices.Where(p => p.Number > 0).Select(p => p.Number).ToList());
            message.SetValue(TotalWin, bonusMessage.amount);
            message.SetValue(IconText, bonusMessage.levelAmount);
            message.SetValue(Multiplayer, bonusMessage.multiplayer);
            message.SetValue(MaxLevel, bonusMessage.bonusMaxLevel);
          

            // The request carrying all item ids is added before the restore message, so it comes
            // first in RestoreMessages.
            var resetRequest = new RoundMessage(MessageResult.Request);
            resetRequest.SetValue(AllIds, allIds);
            RestoreMessages.Add(resetRequest);

            RestoreMessages.Add(message);

            // The returned message is an empty round at index 0; the restore content travels
            // through RestoreMessages.
            return new NextRoundMessage(0, new RoundMessage());
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, Int32 localSelection)
        {
            // Because this method is an iterator, the pick is recorded only when the caller
            // enumerates the result.
            _pressedButtons.Add(response.userSelection);
            var resultMessage = new RoundMessage {SelectionArgs = GetSelectionArgs(response.userSelection)};
            // levelAmount carries the picked icon's value; -2 and -1 select the fly cases.
            switch ((Int32)response.levelAmount)
            {
                case (Int32)ServerWinFlag.GreenFly:
                    resultMessage.Result = MessageResult.Win;
                    // Post-increment: the first fly gets the scene-derived value, and each later
                    // fly gets one more.
                    resultMessage.SetValue(DrawOrder, _maxButtonDrawOrder ++);
                    break;
                case (Int32)ServerWinFlag.PinkFly:
                    resultMessage.Result = MessageResult.WinBoosterLose;
                    resultMessage.SetValue(DrawOrder, _maxButtonDrawOrder ++);
                    break;
                default:
                    resultMessage.Result = MessageResult.Win;
                    // Once the bonus is closed, the amount is divided by the multiplier, so amount
                    // 300 with multiplayer 3 shows 100. Open states show the amount as sent.
                    resultMessage.SetValue(TotalWin, GameState != BonusState.Closed ? response.amount : response.amount/response.multiplayer);
                    break;
            }
            
            resultMessage.SetValue(IconText, response.levelAmount);
            resultMessage.SetValue(Multiplayer, response.multiplayer);
            resultMessage.SetValue(MaxLevel, response.bonusMaxLevel);
            yield return resultMessage;
            
            // The finish message follows the result only when the state is Closed.
            if(GameState == BonusState.Closed)
                yield return CreateFinishMessage(response);
        }

        protected override string GetFormula(CommonResponse response)
        {
            // Reads as base X bet X multiplier = win, where base is amount divided by multiplier.
            // Amount 300, multiplier 3, bet 2 and total 600 give 100 X 2 X 3 = 600 before number
            // formatting.
            return String.Format("{0} X {1} X {2} = {3}",
                                                (response.amount / response.multiplayer).ToCommaSeparatedString(),
                                                response.totalbet.ToCommaSeparatedStringWithFractional(),
                                                response.multiplayer,
                                                response.totalWin.ToCommaSeparatedStringWithFractional());
        }
        RoundMessage CreateFinishMessage(CommonResponse response)
        {
            // Only zIcons entries that are string-keyed dictionaries are used, each supplying
            // position, value and type.
            var unopeneditems = new List<Dictionary<string, object>>(response.zIcons.OfType<Dictionary<string,object>>());
            var points = new List<Tuple<Int32, Double, Int32> >(unopeneditems.Count);
            var finishMessage = new RoundMessage();
            var pickupIds = new List<Int32>();
            var pickupValues = new List<Int32>();
            var pickupIcons = new List<String>();
            var pointsLose = new List<double>();
            points.AddRange(unopeneditems.Select(
                zIcon => new Tuple<Int32, Double, Int32>(Convert.ToInt32(zIcon["position"]), Convert.ToDouble(zIcon["value"]),
                                                         Convert.ToInt32(zIcon["type"]))));

            // Only positions the player never opened are revealed, in the server's order.
            foreach (var tuple in points.Where(tuple => !_pressedButtons.Contains(tuple.Item1)))
            {
                pickupIds.Add(tuple.Item1);
                // Convert.ToInt32 rounds the double value, so -2.0 matches GreenFly; point values
                // keep their double form in pointsLose.
                switch (Convert.ToInt32(tuple.Item2))
                {
                    case (Int32)ServerWinFlag.GreenFly:
                        pickupIcons.Add("multiplier_dim");
                        pointsLose.Add(0);
                        pickupValues.Add(0);
                        break;
                    case (Int32)ServerWinFlag.PinkFly:
                        pickupIcons.Add("extra_dim");
                        pointsLose.Add(0);
                        pickupValues.Add(3);
                        break;
                    default:
                        pickupIcons.Add("points");
                        pointsLose.Add(tuple.Item2);
                        pickupValues.Add(0);
                        break;
                }
            }

            // The lists are index-aligned: entry n of each describes the same unopened position.
            finishMessage.SetValue("UNOPENEDITEMS", pickupIds);
            finishMessage.SetValue("UNOPENEDSTATES", pickupIcons);
            finishMessage.SetValue("POINTSLOSE", pointsLose);
            // The final total is cast to Int32, which drops any fraction.
            finishMessage.SetValue("TOTALWINEND", (Int32)response.amount);
            finishMessage.Result = MessageResult.Win;
            return finishMessage;
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A pick on an already opened position never reaches the base handler.
            if (!_pressedButtons.Contains(e.Index))
                base.OnUserSelection(sender, e);
        }

        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            // Draw orders are adjusted only when the first round loads.
            if (MiniGameEngine.CurrentRoundIndex == 0)
            {
                var scene = MiniGameEngine.CurrentRound.Scene;
                if (scene == null)
                    return; 
                // _maxButtonDrawOrder ends as the draw order of the highest-numbered item found,
                // not necessarily the largest value; if none is found, it keeps its prior value.
                for (var i = 0; i < ButtonsCount; i++)
                {
                    var obj = scene.FindById<SceneObject>(String.Format(ItemTemplate, i));
                    if(obj != null)
                        _maxButtonDrawOrder = obj.DrawOrder;
                }

                // One above that button's level, so revealed flies can draw over it.
                _maxButtonDrawOrder++;


                foreach (var objId in _iconsToChangeDrawOrder)
                {
                    var obj = scene.FindById<SceneObject>(String.Format(ItemTemplate, objId));
                    if (obj == null) continue;
                    // Restored flies are lowered to that level when above it, never raised.
                    if (obj.DrawOrder > _maxButtonDrawOrder)
                        obj.DrawOrder = _maxButtonDrawOrder;
                }
                // Cleared so the cap applies only to the flies queued by this restore.
                _iconsToChangeDrawOrder.Clear();
            }
        }
        #endregion
    }
}
