/*
 * Turns the response's restored icon indexes into an int array. A null response, a null list and
 * an empty list all give Array<int>.Empty, so Result is not null after Execute; before Execute it
 * is null.
 */
using System;
using Core.Utils;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon
{
    public class GetStickyIconsCommand : ICommandWithResult<int[]>
    {
        private int[] _result;
        private readonly SpinResponseEx _response;

        public GetStickyIconsCommand(SpinResponseEx response)
        {
            _response = response;
        }

        public void Execute()
        {
            int[] restoredIconIds = null;

            if (IsResponseContainsRestoredIconsIndexes(_response))
            {
                restoredIconIds = new int[_response.RestoredIconsIndexes.Length];

                for (int i = 0; i < _response.RestoredIconsIndexes.Length; i++)
                {
                    // Convert.ToInt32 throws if an element cannot be converted or lies outside the
                    // int range.
                    restoredIconIds[i] = Convert.ToInt32(_response.RestoredIconsIndexes[i]);
                }
            }

            _result = restoredIconIds ?? Array<int>.Empty;
        }

        public int[] Result => _result;

        private bool IsResponseContainsRestoredIconsIndexes(SpinResponseEx response)
        {
            // Checked before any element is read, so the conversion loop runs only on a non-empty
            // array.
            return response != null && response.RestoredIconsIndexes != null && response.RestoredIconsIndexes.Length != 0;
        }
    }
}
