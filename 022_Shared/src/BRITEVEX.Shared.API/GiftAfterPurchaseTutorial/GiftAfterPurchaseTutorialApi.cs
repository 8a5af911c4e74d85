/*
 * Reads and writes the gift-after-purchase tutorial flag through the server's generic data-saver
 * endpoints. Each request is tagged with saverType GIFT_CARDS_TUTORIAL and with the current user
 * and session ids taken from GameSession. GetTutorialState fetches the stored string and turns it
 * into a state with GiftAfterPurchaseTutorialStateConverter. UpdateTutorialState converts the
 * state back to text and posts it as the data field.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API.GiftAfterPurchaseTutorial
{
	public class GiftAfterPurchaseTutorialApi
	{
	    private readonly GameSession _gameSession;
	    private readonly IRequestConveyor _requestConveyor;

	    public GiftAfterPurchaseTutorialApi(GameSession gameSession, IRequestConveyor requestConveyor)
	    {
	        _gameSession = gameSession;
	        _requestConveyor = requestConveyor;
	    }

	    public async Task<GiftAfterPurchaseTutorialState> GetTutorialState()
		{
		    // The field factory is a lambda, so the user and session ids are read when the
		    // conveyor invokes it, not when this method starts.
		    var response = await _requestConveyor.MakeRequest<string>(
                GetTutorialStateRpc,
                () => new UniformRequest()
                    .WithUserIdUnderscore(_gameSession.Session.UserId)
                    .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                    .WithField("saverType", "GIFT_CARDS_TUTORIAL").Fields
            ).ConfigureAwait(false);

            var result = GiftAfterPurchaseTutorialStateConverter.GetStateByString(response);

            return result;
		}

		public async Task UpdateTutorialState(GiftAfterPurchaseTutorialState state)
		{
		    // The response is typed as object and ignored; awaiting only reports completion.
		    await _requestConveyor.MakeRequest<object>(
                UpdateTutorialStateRpc,
		        () => new UniformRequest()
		            .WithUserIdUnderscore(_gameSession.Session.UserId)
		            .WithSessionIdUnderscore(_gameSession.Session.SessionId)
		            .WithField("data", GiftAfterPurchaseTutorialStateConverter.GetStringByState(state))
		            .WithField("saverType", "GIFT_CARDS_TUTORIAL").Fields
		    ).ConfigureAwait(false);
		}

	    /// <summary>
	    /// The get and update addresses share the Main communicator and differ only in the endpoint
	    /// path.
	    /// </summary>
	    protected static readonly RpcAddress GetTutorialStateRpc =
            new RpcAddress(ServerCommunicator.Main, "common/dataSaverGet.do", RequestPlacement.Unknown);

        protected static readonly RpcAddress UpdateTutorialStateRpc =
            new RpcAddress(ServerCommunicator.Main, "common/dataSaverPost.do", RequestPlacement.Unknown);
    }
}
