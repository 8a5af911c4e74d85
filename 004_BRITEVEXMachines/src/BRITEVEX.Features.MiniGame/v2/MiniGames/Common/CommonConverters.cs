/*
 * Static helpers that turn a CommonResponse into icon lists, and a helper that picks a sound event
 * by whether a list has entries.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common
{
    internal class CommonConverters
    {
        /// <summary>
        /// Returns null when the response, values or icons are null. For each index, it pairs the
        /// first later equal value and adds both icons. With values [5,5,5] and icons [7,8,9], the
        /// result is 7, 8, 8, 9. icons must be at least as long as values.
        /// </summary>
        internal static List<long> GetIdBlinkList(CommonResponse response)
        {
            List<long> result = null;
            if (response != null && response.values != null && response.icons != null)
            {
                result = new List<long>();
                var values = response.values;
                for (var valueIndex = 0; valueIndex < values.Length; valueIndex++)
                {
                    for (var checkIndex = valueIndex + 1; checkIndex < values.Length; checkIndex++)
                    {
                        if (values[valueIndex] == values[checkIndex])
                        {
                            result.Add(response.icons[valueIndex]);
                            result.Add(response.icons[checkIndex]);
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// When the state is not Closed, icons is returned as is. When it is Closed, the result
        /// holds the positions whose icon equals amount, so icons [3,1,3] with amount 3 give [0,2].
        /// </summary>
        internal static long[] GetIconIndexes(CommonResponse response, BonusState currentState)
        {
            if (currentState != BonusState.Closed)
            {
                return response.icons;
            }
            
            var result = new List<long>();

            for (var i = 0; i < response.icons.Length; i++) 
            {
                if (response.icons[i] == response.amount)
                {
                    result.Add(i);
                }
            }

            return result.ToArray();
        }
        
        /// <summary>
        /// A null or empty list selects failResult.
        /// </summary>
        internal static string GetSoundEvent(List<long> source, string succesResult, string failResult)
        {
            return (source == null || source.Count <= 0) ? failResult : succesResult;
        }
    }
}
