/*
 * Shows the SlotoClub popup that matches a pass-status message and returns the player's choice.
 * Execute stores the in-machine flag and builds the popup for the message type from repository
 * figures and the player's display name. It records in the gamer settings whether this is the
 * Achieved entry, shows the popup through the calling controller and maps the outcome. Message
 * types without a popup return Unknown and change no settings.
 */
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.UI;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    public class ShowSlotoClubPassStatusPopupCommand
    {
        private readonly ISlotoClubModelRepository _slotoClubModelRepository;
        private readonly UIFactory _uiFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        /// <summary>
        /// Set at the start of each Execute and read only while building the Achieved popup, so it
        /// must be assigned before CreateSlotoClubPopupByPassStatus runs.
        /// </summary>
        private bool _isInMachine;
        public ShowSlotoClubPassStatusPopupCommand(GameSession gameSession, UIFactory uiFactory, IGamerSettings gamerSettings, ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            // The repository reference is read once here, so a repository assigned to the session
            // later is not seen by this instance.
            _slotoClubModelRepository = gameSession.SlotoClubModelRepository;
            _uiFactory = uiFactory;
            _gamerSettings = gamerSettings;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
        }

        public async Task<SlotoClubPopupResult> Execute(IControllerBase controller, SlotoClubMessageType messageType, bool isInMachine)
        {
            _isInMachine = isInMachine;
            var popup = CreateSlotoClubPopupByPassStatus(messageType);
            if (popup != null)
            {
                // Stores true only for Achieved; the other three popup types store false.
                _gamerSettings.SlotoClubEntering.Value = messageType == SlotoClubMessageType.Achieved;
                var result = await controller.ShowPopup(popup);
                return HandlePopupResult(result);
            }
            return SlotoClubPopupResult.Unknown;
        }

        private PopupV3<SlotoClubPopupResult> CreateSlotoClubPopupByPassStatus(SlotoClubMessageType messageType)
        {
            switch (messageType)
            {
                case SlotoClubMessageType.Achieved:
                    return _uiFactory.CreateAndInitialize<EnterTheSlotoClubPopup>()
                        .WithData(_slotoClubModelRepository.DaysInClub, UserName, _isInMachine);
                case SlotoClubMessageType.Expired:
                    return _uiFactory.CreateAndInitialize<LeavingTheClubPopup>();
                case SlotoClubMessageType.AchievedLastPass:
                    return _uiFactory.CreateAndInitialize<GettingAdditionalPassPopup>()
                        .WithData(_slotoClubModelRepository.DaysInClub, _slotoClubModelRepository.DaysInBonusMode, _slotoClubModelRepository.DaysInClubForLastPass, UserName);
                case SlotoClubMessageType.ExpiredLastPass:
                    return _uiFactory.CreateAndInitialize<SlotoClubPassExpiredPopup>().WithData(_slotoClubModelRepository.DaysInClub, _slotoClubModelRepository.ClubPointValueInBonusMode, _slotoClubModelRepository.EarnedCoinsInBonusMode);
                // Any other message type gets no popup, and Execute turns that into Unknown
                // without touching the settings.
                default:
                    return null;
            }
        }

        private SlotoClubPopupResult HandlePopupResult(OperationResult<SlotoClubPopupResult> result)
        {
            // An operation that did not complete yields Unknown instead of its Result.
            if (!result.IsCompleted)
                return SlotoClubPopupResult.Unknown;

            return result.Result;
        }

        private string UserName
        {
            get
            {
                // With a profile and a non-empty last name, the result is the profile's first name
                // plus the last name's initial and a dot: first "A" and last "Bcd" give "A B.".
                // Otherwise it falls back to the provider's own FirstName, or to an empty string
                // when that is null or empty.
                if (_socialNetworkProfileProvider.NetworkProfile != null && !string.IsNullOrEmpty(_socialNetworkProfileProvider.NetworkProfile.LastName))
                    return $"{_socialNetworkProfileProvider.NetworkProfile.FirstName} {_socialNetworkProfileProvider.NetworkProfile.LastName.Substring(0,1)}.";
                return string.IsNullOrEmpty(_socialNetworkProfileProvider.FirstName) ? string.Empty : _socialNetworkProfileProvider.FirstName;
            }
        }
    }
}
