/*
 * Turns a server CommonResponse into the typed DTOs the bonus game consumes. RestoreConverter
 * copies the raw arrays. StartConverter decides whether the intro popup is still due.
 * PickConverter is stateful: it is seeded with the arrays known before the first pick and diffs
 * each new response against the previous one to find which slot changed. Because of this, one
 * instance must see every pick response in order.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame326
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            return new RestoreDto { Values = response.values, Choices = response.userChoices };
        }
    }

    public class StartConverter : ServerConverter<StartDto>
    {
        public override StartDto Convert(CommonResponse response)
        {
            // ShowPopup is true when userChoices is null or holds no positive entry. For example,
            // [0,0,0,0] gives true and [0,1,0,0] gives false, meaning a game already in progress
            // skips the intro.
            return new StartDto { Values = response.values, ShowPopup = (response.userChoices == null || !response.userChoices.Any(c => c > 0)) };
        }
    }

    public class PickConverter : ServerConverter<PickDto>
    {
        /// <summary>
        /// A choice counter reaching this value ends the round.
        /// </summary>
        private const int PicksToWin = 3;

        private int[] _previousValues;
        private int[] _previousChoices;

        public PickConverter(int[] initialValues, int[] initialChoices)
        {
            _previousValues = initialValues;
            _previousChoices = initialChoices;
        }

        public override PickDto Convert(CommonResponse response)
        {
            // Example: previous values [2,5,3,4] and new values [2,5,7,4] give sector 2 and
            // NewValue 7. The girl sector is found the same way from the choices.
            var multiplierSector = GetSector(_previousValues, response.values);
            var girlSector = GetSector(_previousChoices, response.userChoices);

            // The round stays active until any userChoices entry equals 3. WinValue then reads the
            // value at the index of the first such entry.
            var isActive = !response.userChoices.Any(c => c == PicksToWin);

            // The stored arrays are replaced only after both sectors are computed, so the next
            // call compares against this response.
            _previousChoices = response.userChoices;
            _previousValues = response.values;

            return new PickDto
            {
                GirlSector = girlSector,
                MultiplierSector = multiplierSector,
                NewValue = response.values[multiplierSector],
                NewChoice = response.userChoices[girlSector],
                IsActive = isActive,
                WinValue = isActive ? 0 : response.values[System.Array.IndexOf(response.userChoices, PicksToWin)]
            };
        }

        /// <summary>
        /// Returns the first index where the arrays differ. It throws when no element within the
        /// previous array's length changed.
        /// </summary>
        private static int GetSector(int[] previousArray, int[] currentArray)
        {
            for (var i = 0; i < previousArray.Count(); i++)
            {
                if (previousArray[i] != currentArray[i])
                {
                    return i;
                }
            }

            throw new System.Exception("No changes from server!");
        }
    }
}
