/*
 * Turns the current spin response into picker mini-game DTOs, adding the mini-game win response
 * for clicks, by delegating to an injected start builder and response builder. The constructor
 * rejects null builders, so both create methods can pass their arguments on without checks.
 * Initialize ignores its context, so the Initialize methods of the wrapped builders are not called
 * from here.
 */
using System;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.MinigameSet
{
    public class DefaultPickerMinigameDataBuilder : IPickerMinigameDataBuilder
    {
        private readonly IPickerMinigameStartDataBuilder _startBuilder;
        private readonly IPickerMinigameResponseDataBuilder _responseBuilder;

        public DefaultPickerMinigameDataBuilder(
            IPickerMinigameStartDataBuilder startBuilder, 
            IPickerMinigameResponseDataBuilder responseBuilder)
        {
            if (startBuilder == null)
            {
                // The start builder is checked first, so if both are null the start builder is the
                // one reported.
                throw new ArgumentNullException(string.Format("Parameter '{0}' can't be null.", "startBuilder"));
            }
            if (responseBuilder == null)
            {
                throw new ArgumentNullException(string.Format("Parameter '{0}' can't be null.", "responseBuilder"));
            }

            _startBuilder = startBuilder;
            _responseBuilder = responseBuilder;
        }

        public PickerStartMinigameDto CreateStartDto(SpinResponseEx currentSpinResponse)
        {
            return _startBuilder.CreateDto(currentSpinResponse);
        }

        public PickerClickMinigameDto CreateClickDto(
            SpinResponseEx currentSpinResponse,
            SpinMiniGameWinResponse miniGameClickResponse)
        {
            // Both responses are passed on unchanged, and the response builder decides how the
            // click result is combined with the spin.
            return _responseBuilder.CreateDto(
                currentSpinResponse,
                miniGameClickResponse);
        }

        public void Initialize(IPickerMinigameDataInitializeContext context)
        {
        }
    }
}
