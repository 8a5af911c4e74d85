/*
 * Fetches the user's coin balance from the user score service and turns the reply into a
 * UserBalanceInfoDto. GetUserBalance sends the user and session ids in underscore-style fields to
 * the fixed "coins" address through the request conveyor. The JSON attribute on the DTO routes
 * reading through UserScoreJsonConverter, which reads the reply as a single bare number, not as an
 * object with fields.
 */
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;

using Core.Http;

using Newtonsoft.Json;

using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;

using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.API.UserInfo;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;

using System;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.UserInfo.UserScore
{
    [JsonConverter(typeof(UserScoreJsonConverter))]
    public class UserBalanceInfoDto
    {
        /// <summary>
        /// A fallback sentinel that callers compare by reference. A real reply with coins 0 is a
        /// different object and so is not treated as Empty.
        /// </summary>
        public static readonly UserBalanceInfoDto Empty = new UserBalanceInfoDto();
        
        public double coins;
    }

    public class UserScoreJsonConverter : JsonConverter
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The current token value is converted with the invariant culture, so the numeric
            // token 1500.5 and the string "1500.5" both give coins = 1500.5 whatever the device
            // locale is. A null token value gives 0.
            return new UserBalanceInfoDto()
            {
                coins = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture)
            };
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(PromotionModel));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Because this is false, Json.NET serializes the DTO in the default way and never calls
        /// WriteJson.
        /// </summary>
        public override bool CanWrite => false;
    }

    public class UserScoreServiceApi
    {
        public static readonly RpcAddress GetUserBalanceRpc = new RpcAddress(ServerCommunicator.UserScoreService, "coins", RequestPlacement.Uri);

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public UserScoreServiceApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public async Task<UserBalanceInfoDto> GetUserBalance()
        {
            Func<object> requestBuilder = () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.Session.UserId)
                .WithSessionIdUnderscore(_gameSession.Session.SessionId)
                .Fields;

            return await _requestConveyor.MakeRequest<UserBalanceInfoDto>(GetUserBalanceRpc, requestBuilder, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded").ConfigureAwait(false);
        }
    }
}
