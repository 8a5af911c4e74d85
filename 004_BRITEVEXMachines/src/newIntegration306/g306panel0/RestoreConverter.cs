/*
 * Rebuilds an interrupted bonus game from a response's additional values, giving the room number,
 * the win sum and the current round. Four keyed arrays are read as integer lists through
 * ExtractAdditionalData, and the round number decides which of them fill the weapon and life
 * counts and the per-selection state labels. Rounds 1 and 2 also set the panel path from the room
 * number. Any other round leaves those fields at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        #region Overrides of ServerConverter<RestoreDto>

        public override RestoreDto Convert(CommonResponse response)
        {
            // NUMBER_OF_ROOM is indexed directly rather than through ExtractAdditionalData, so it
            // has to be present; it later selects the panel.
            var result = new RestoreDto
                {
                    PersonIndex = System.Convert.ToInt32(response.additionalValues["NUMBER_OF_ROOM"]),
                    TotalWin = (int) response.bonusWinSum,
                    CurrrentRound = response.bonusLevel
                };
            // Each lookup yields an empty list when its key or data is missing, so a later index
            // into it can fail.
            var selected = ExtractAdditionalData(response, "RESTORE_CHOISES");
            var values = ExtractAdditionalData(response, "RESTORE_ICONS");
            var dims = ExtractAdditionalData(response, "RESTORE_KEYPOSITION");
            var state = ExtractAdditionalData(response, "STATE_ITEMS");
            switch (result.CurrrentRound)
            {
                // In round 1 the labels come from the icon values, e.g. values {-1, 4, 0} give
                // "big_win", "win", "lose". There is one label for each selected index, so Values
                // must hold at least that many entries.
                case 1:
                    result.WeaponCount = state[0];
                    result.SelectedIndexes = selected;
                    result.Values = values;
                    result.States = new List<FastString>();
                    for (int i = 0; i < result.SelectedIndexes.Count(); i++)
                    {
                        switch (result.Values[i])
                        {
                            case -1:
                                result.States.Add("big_win");
                                break;
                            case 0:
                                result.States.Add("lose");
                                break;
                            default:
                                result.States.Add("win");
                                break;
                        }
                    }
                    result.PanelPath = PanelHelper.GetPanelPathByIndex(result.PersonIndex);
                    break;
                // In round 2 FAILS gives the total weapon count, and STATE_ITEMS supplies both the
                // weapon count and the wolf's lives at positions 0 and 1.
                case 2:
                    result.TotalWeaponCount = System.Convert.ToInt32(response.additionalValues["FAILS"]);
                    result.WeaponCount = state[0];
                    result.WolfLifes = state[1];
                    result.SelectedIndexes = selected;
                    result.Values = values;
                    result.States = new List<FastString>();
                    for (int i = 0; i < result.SelectedIndexes.Count(); i++)
                    {
                        // This round reads the key positions, not the values, and its mapping
                        // differs from round 1: 1 is "big_win" and -1 is "lose", so dims {1, 0,
                        // -1} give "big_win", "win", "lose".
                        switch (dims[i])
                        {
                            case 1:
                                result.States.Add("big_win");
                                break;
                            case -1:
                                result.States.Add("lose");
                                break;
                            default:
                                result.States.Add("win");
                                break;
                        }
                    }
                    result.PanelPath = PanelHelper.GetPanelPathByIndex(result.PersonIndex);
                    break;
                // Other rounds keep only the room, win and round fields, and PanelPath stays null.
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the array stored under key as a list of integers. The result is an empty list
        /// when the dictionary is null, the key is absent, the value is not an object array, or the
        /// array is empty.
        /// </summary>
        private List<int> ExtractAdditionalData(CommonResponse bonusMessage, string key)
        {
            var result = new List<int>(0);
            if (bonusMessage.additionalValues == null || !bonusMessage.additionalValues.ContainsKey(key))
            {
                return result;
            }
            // The `as` cast makes a value of any other type count as absent instead of throwing.
            var additionalValue = bonusMessage.additionalValues[key] as object[];
            if (additionalValue == null)
            {
                return result;
            }
            if (additionalValue.Length == 0)
            {
                return result;
            }
            // Each element goes through Convert.ToInt32, so boxed numbers of other types or
            // numeric strings also convert.
            result.AddRange(additionalValue.Select(System.Convert.ToInt32));
            return result;
        }

        #endregion
    }
}
