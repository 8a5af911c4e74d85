/*
 * Runs a 15-pick bonus game whose picks reveal coins, a lion or a mouse, and builds the client
 * messages for each pick, the game's end and restores. One DataTransfer instance keeps its state
 * for the life of the game object: each round response or restore response is first read into it,
 * and the message builders then read only from it. The lion and mouse levels count how many of
 * each animal have been revealed. When a mouse was picked the round is reported as a loss, and the
 * formula shown uses the mouse level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal class MiniGame302 : MiniGameBase
    {
        /// <summary>
        /// The member names are sent to the client through ToString ("coins", "lion", "mouse"), so
        /// renaming them changes the strings sent. Their numeric values 0, 1 and 2 are matched
        /// against the integers in the server data.
        /// </summary>
        private enum SelectedType
        {
            coins,
            lion,
            mouse,
        }

        private const string RestoreTypesKey = "Types";

        private const string RestoreValuesKey = "Values";

        private const string RestoreChoisesKey = "Choises";

        private const string SelectedTypeKey = "SelectedType";

        private const string SelectedSideKey = "SelectedSide";

        private const string SelectedTypeLevelKey = "SelectedTypeLevel";

        private const string LionLevelKey = "LionLevel";

        private const string MouseLevelKey = "MouseLevel";

        private const string FinishWinTypeKey = "WinType";

        private readonly DataTransfer _data;

        public MiniGame302()
        {
            _data = new DataTransfer();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
        {
            // The base runs first so that the Picks and TotalWin values set here are the ones that
            // remain.
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.Picks = DataTransfer.Picks;
            initMessage.TotalWin = _data.Amount;
        }

        protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
        {
            // Must run before GetRestoreMessage, which reads only from _data.
            _data.ReadInRestoreResponse(bonusMessage);

            var message = GetRestoreMessage();
            RestoreMessages.Add(message);

            var nextMessage = new RoundMessage();
            InitializeStartMessage(nextMessage, bonusMessage);
            // Play always resumes at round 1 with the full pick count.
            return new NextRoundMessage(1, nextMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection)
        {
            _data.ReadInRoundResponse(bonusMessage);

            // A coins pick gets a plain round message, and an animal pick adds its type and level.
            yield return _data.SelectedType == SelectedType.coins
                         ? GetRoundMessage()
                         : GetRoundCustomMessage();

            if (GameState == BonusState.Closed)
            {
                // A final mouse pick ends the game as a loss with no TotalWin set, while a lion or
                // coins pick reports the total amount as the win.
                yield return _data.SelectedType == SelectedType.mouse
                           ? new RoundMessage(MessageResult.RoundLose)
                           : new RoundMessage(MessageResult.RoundWin) { TotalWin = _data.TotalAmount };

                yield return GetRoundFinishMessage();
            }
        }

        protected override IRoundMessage GetFinishMessage(CommonResponse response)
        {
            var roundMessage = base.GetFinishMessage(response);
            roundMessage.SetValue(FinishWinTypeKey, _data.SelectedType.ToString());
            return roundMessage;
        }

        protected override string GetFormula(CommonResponse response)
        {
            if (_data.SelectedType != SelectedType.mouse)
            {
                return base.GetFormula(response);
            }

            // Only used for a mouse finish, with the parts in this order: accumulated Amount,
            // mouse level, total bet and total win. For example, Amount 120 and mouse level 2 give
            // "120 x 2 x {bet} = {win}".
            return string.Format(
                "{0} x {1} x {2} = {3}", 
                _data.Amount,
                _data.Mouselevel, 
                response.totalbet.ToCommaSeparatedStringWithFractional(), 
                response.totalWin.ToCommaSeparatedStringWithFractional());
        }

        private IRoundMessage GetRestoreMessage()
        {
            var roundMessage = new RoundMessage(MessageResult.GameRestoring);
            roundMessage.SetValue(RestoreTypesKey, _data.AllTypes.Select(x => x.ToString()));
            roundMessage.SetValue(RestoreValuesKey, _data.AllValues);
            roundMessage.SetValue(RestoreChoisesKey, _data.AllChoises);
            roundMessage.SetValue(LionLevelKey, _data.Lionlevel);
            roundMessage.SetValue(MouseLevelKey, _data.Mouselevel);
            return roundMessage;
        }

        private IRoundMessage GetRoundMessage()
        {
            var roundMessage = new RoundMessage
                               {
                                   SelectionArgs = GetSelectionArgs(_data.UserSelection),
                                   SelectedValue = _data.SelectedValue,
                                   TotalWin = _data.Amount,

                               };
            
            roundMessage.SetValue(SelectedSideKey, _data.SelectedSide);
            return roundMessage;
        }

        private IRoundMessage GetRoundCustomMessage()
        {
            var roundMessage = GetRoundMessage();
            roundMessage.Result = MessageResult.RoundAdditionalWin;

            roundMessage.SetValue(SelectedTypeKey, _data.SelectedType.ToString());
            roundMessage.SetValue(SelectedTypeLevelKey, _data.SelectedAnimalLevel);
            return roundMessage;
        }

        private IRoundMessage GetRoundFinishMessage()
        {
            var roundMessage = new RoundMessage(MessageResult.GameFinishing)
                                   {
                                       AllValues = _data.AllValues,
                                       OtherValues = _data.AllTypes.Select(x => x.ToString())
                                   };
            
            return roundMessage;
        }

        /// <summary>
        /// Holds game state across calls: the lion and mouse levels only ever increase, and Amount
        /// either builds up or is reset, depending on the form of the response.
        /// </summary>
        private class DataTransfer
        {
            public static int Picks
            {
                get { return 15; }
            }
            
            public int Lionlevel { get; private set; }

            public int Mouselevel { get; private set; }

            public int Amount { get; private set; }

            public int TotalAmount { get; private set; }

            public int UserSelection { get; private set; }

            public int SelectedValue { get; private set; }

            public SelectedType SelectedType { get; private set; }

            public IEnumerable<object> AllValues { get; private set; }

            public IEnumerable<SelectedType> AllTypes { get; private set; }

            public IEnumerable<int> AllChoises { get; private set; }

            public int SelectedAnimalLevel
            {
                get
                {
                    return SelectedType == SelectedType.lion ? Lionlevel : Mouselevel;
                }
            }

            public string SelectedSide
            {
                get
                {
                    // Selections 0 to 7 are reported as "Left" and anything higher as "Right".
                    return UserSelection <= 7 ? "Left" : "Right";
                }
            }

            public void ReadInRoundResponse(CommonResponse response)
            {
                TotalAmount = (int)response.amount;
                UserSelection = response.userSelection;
                SelectedValue = (int)response.levelAmount;
                // OfType is evaluated lazily, so the dictionaries are read from response.zIcons
                // only when the sequence is enumerated.
                var data = response.zIcons.OfType<Dictionary<string, object>>();

                if (response.values == null)
                {
                    // With no values array, zIcons must contain exactly one dictionary, or Single
                    // throws. Its "value" entry supplies the type, and Amount is reset to the
                    // server total.
                    SelectedType = (SelectedType)Convert.ToInt32(data.Single()["value"]);
                    Amount = TotalAmount;
                }
                else
                {
                    // With a values array, the type comes from the entry at the user's selection,
                    // and the selected value is added to the running Amount. For example, Amount
                    // 50 plus a level amount of 30 gives 80.
                    SelectedType = (SelectedType)response.values[UserSelection];
                    AllTypes = response.values.Select(x => (SelectedType)x);
                    // AllValues and AllTypes are lazy queries over this response's arrays,
                    // evaluated when the finish message is consumed.
                    AllValues = data.Select(x => x["value"]);
                    Amount += SelectedValue;
                }

                CalculateAnimalLevel(SelectedType);
            }

            public void ReadInRestoreResponse(CommonResponse response)
            {
                // A restore resets both amounts to the saved total. The animal levels are rebuilt
                // from the saved types, adding to their current values.
                TotalAmount = Amount = (int)response.amount;
                var choises = response.GetAdditionalValues("RESTORE_ICONS");
                AllChoises = response.GetAdditionalValues("RESTORE_CHOISES");
                AllValues = response.icons.OfType<object>();
                AllTypes = choises.Select(x => (SelectedType)Convert.ToInt32(x));

                foreach (var type in AllTypes)
                {
                    CalculateAnimalLevel(type);
                }
            }

            /// <summary>
            /// Coins leave both levels unchanged.
            /// </summary>
            private void CalculateAnimalLevel(SelectedType type)
            {
                switch (type)
                {
                    case SelectedType.lion:
                        Lionlevel += 1;
                        break;
                    case SelectedType.mouse:
                        Mouselevel += 1;
                        break;
                }
            }
        }
    }
}
