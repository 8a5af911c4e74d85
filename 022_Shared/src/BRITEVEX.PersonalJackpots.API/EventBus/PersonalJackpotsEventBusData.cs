/*
 * Names the event bus topic for personal jackpots and the message names sent on it. Most requests
 * are paired with a response name. Senders and listeners must use these exact strings, so changing
 * a value breaks matching on both sides.
 */
namespace BRITEVEX.PersonalJackpots.API.EventBus
{
    public class PersonalJackpotsEventBusData
    {
        /// <summary>
        /// Topic that all the message names below share.
        /// </summary>
        public const string PersonalJackpotsTopic = "SM.PersonalJackpots";

        /// <summary>
        /// Adding keys is answered with the initialized model.
        /// </summary>
        public const string RequestAddKeys = "PersonalJackpots.AddKeys";
        public const string ResponseInitializedModel = "PersonalJackpots.InitializedModel";

        /// <summary>
        /// A bet change is answered with the model updated for the new bet.
        /// </summary>
        public const string RequestChangeBet = "PersonalJackpots.RequestChangeBet";
        public const string ResponseUpdatedModelWithNewBet = "PersonalJackpots.ResponseUpdatedModelWithNewBet";

        /// <summary>
        /// A server fetch is answered with the model updated from the server.
        /// </summary>
        public const string RequestGetDataFromServer = "PersonalJackpots.RequestGetDataFromServer";
        public const string ResponseUpdatedModelFromServer = "PersonalJackpots.ResponseUpdatedModelFromServer";
        /// <summary>
        /// Its string value differs from its constant name, so match on the value.
        /// </summary>
        public const string MessageUpdatedModelWithPrizePool = "PersonalJackpots.MessageUpdatePrizePool";

        /// <summary>
        /// Removal has no paired response name here.
        /// </summary>
        public const string RequestRemoveKeys = "PersonalJackpots.RequestRemoveKeys";

        public const string ErrorStatusCode = "PersonalJackpots.Error";

        public const string AdditionalRewardsExist = "PersonalJackpots.AdditionalRewardsExist";

        /// <summary>
        /// Add and remove panel messages each come with an Info variant.
        /// </summary>
        public const string AddAdditionalPanel = "PersonalJackpots.AddAdditionalPanel";
        public const string AddAdditionalPanelInfo = "PersonalJackpots.AddAdditionalPanelInfo";
        public const string RemoveAdditionalPanel = "PersonalJackpots.RemoveAdditionalPanel";
        public const string RemoveAdditionalPanelInfo = "PersonalJackpots.RemoveAdditionalPanelInfo";
    }
}
