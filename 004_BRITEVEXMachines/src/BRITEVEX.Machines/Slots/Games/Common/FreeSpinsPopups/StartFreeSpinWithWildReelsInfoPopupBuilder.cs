/*
 * Wraps another start-popup builder and adds wild and reel info to the popup it creates. It looks
 * up the wild count text for the response's free-spin mode and writes it to txt_wild. It writes
 * the number of game fields to txt_reel. When enabled, it also picks the singular or plural reel
 * caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext.Utils;
using Evtero.Json;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Newtonsoft.Json.Linq;
using ReelsEngine.BaseGame.Slot.Reels;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups
{
    internal class StartFreeSpinWithWildReelsInfoPopupBuilder : IFreeSpinPopupBuilder
    {
        private readonly IFreeSpinPopupBuilder _builder;
        /// <summary>
        /// Pairs of free-spin mode id and wild count text; with text states on, the text must be an
        /// integer string, because Convert.ToInt32 parses it.
        /// </summary>
        private readonly KeyValuePair<int, string>[] _wildCounterByFreeSpinMode;
        private readonly bool _isWithWildReelsTxtStates;

        public StartFreeSpinWithWildReelsInfoPopupBuilder(IFreeSpinPopupBuilder builder, KeyValuePair<int, string>[] wildCounterByFreeSpinMode, bool isWithWildReelsTxtStates = false)
        {
            _builder = builder;
            _wildCounterByFreeSpinMode = wildCounterByFreeSpinMode;
            _isWithWildReelsTxtStates = isWithWildReelsTxtStates;
        }

        public FreeSpinsPopupBase CreatePopup(MachinesUIFactory factory, SpinResponseEx currentResponse, StartGameResponseEx startGameResponse = null)
        {
            var popup = _builder.CreatePopup(factory, currentResponse);

            var index = Array.FindIndex(_wildCounterByFreeSpinMode, pair => pair.Key == currentResponse.FreeSpinModeId);
            var wildCounter = _wildCounterByFreeSpinMode[index].Value;
            popup.BfSearch<BitmapTextNode>("txt_wild").ChangeText(wildCounter);
            popup.BfSearch<BitmapTextNode>("txt_reel").ChangeText(GetGameFields(currentResponse).Count().ToString());

            if (_isWithWildReelsTxtStates)
            {
                // Example: a count of "3" selects the reels state, and "1" selects reel.
                popup.BfSearch<ControlNode>("reels_states").ToState(Convert.ToInt32(wildCounter) > 1 ? "reels" : "reel");
            }

            return popup;
        }

        private IEnumerable<int> GetGameFields(SpinResponseEx response)
        {
            // Reads the first GAME_FIELDS value of the game-fields feature as JSON, such as
            // [0,2,4], and yields each element as an int, giving a count of 3. First throws if no
            // value has that name.
            string json = Convert.ToString(response.GetFeatureState("GAME_FIELDS_FEATURE").Values.First(val => val.name == "GAME_FIELDS").value);
            var reels = JsonDeserializer.Deserialize<JArray>(json);
            return reels.Select(x => x.Value<int>());
        }

    }
}
