using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.Network;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Payments.Service;
using Core.Network;
using EventStreaming;
using Xunit;

namespace Renvatra.Tests.SharedApi
{
    public class SharedApiTests
    {
        /// <summary>
        /// Keeps every event handed to it and completes at once; the test reads Sent right after
        /// SendEvent without awaiting anything.
        /// </summary>
        private class RecordingSender : IEventSender
        {
            public readonly List<EventModel> Sent = new List<EventModel>();

            public Task SendEvents(IEnumerable<EventModel> events)
            {
                Sent.AddRange(events);
                return Task.CompletedTask;
            }
        }

        private class TokenApi : IPaymentServiceApi
        {
            /// <summary>
            /// Counts token calls; every other member throws, so any other use of the API by the
            /// preparer fails the test.
            /// </summary>
            public int TokenRequests;

            public Task<SessionTokenResponse> GetSessionToken()
            {
                TokenRequests++;
                return Task.FromResult(new SessionTokenResponse { authToken = "pras-token" });
            }

            public Task<ApiResponse<TransactionStatusResponseDto>> GetTransactionStatus(string transactionId) => throw new InvalidOperationException();
            public Task<ApiResponse<TransactionStatusResponseDto>> UpdateTransaction(string transactionId, PaymentMethod paymentMethod, IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout) => throw new InvalidOperationException();
            public Task<ApiResponse<TransactionStatusResponseDtoV3>> GetTransactionStatusV3(string transactionId) => throw new InvalidOperationException();
            public Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateTransactionV3(string transactionId, PaymentMethod paymentMethod, IDictionary<string, string> storeSpecificParams, bool recoveryFlow, TimeSpan timeout, int paymentTypeId = 1) => throw new InvalidOperationException();
            public Task<ApiResponse<TransactionStatusResponseDtoV3>> UpdateInternalTransaction(string transactionId, TimeSpan timeout) => throw new InvalidOperationException();
        }

        [Fact]
        public void An_ES_event_carries_its_arguments_to_the_event_stream()
        {
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            // The config is keyed by the same event name that the sent event carries, so the event
            // is matched to this entry.
            var info = new EventInfo("REMOTE_RESOURCE_DOWNLOAD_FAILED", "resources", "download") { Percent = 100000000, Fields = new Dictionary<string, string>() };
            service.Configure(new EventsConfig(new Dictionary<string, string>(), new Dictionary<string, EventInfo> { { "REMOTE_RESOURCE_DOWNLOAD_FAILED", info } },
                new Dictionary<string, Group>(), new Dictionary<string, Group>(), "http://127.0.0.1/events"));
            // With a dispatch size of 1 the test expects the single event to reach the sender
            // straight away.
            service.DispatchSize = 1;

            service.SendEvent(RemoteResourcesEvents.RemoteResourceDownloadEvent(MobileNetworkType.Mobile3G, "machine_283"));

            var data = Assert.Single(sender.Sent).Data;
            Assert.Equal("REMOTE_RESOURCE_DOWNLOAD_FAILED", data["event_type"]);
            // The enum value is expected as its name, Mobile3G, in the string field.
            Assert.Equal("Mobile3G", data["mobile_network_type"]);
            Assert.Equal("machine_283", data["resource_id"]);
        }

        [Fact]
        public async Task Only_a_PRAS_payment_asks_the_payment_server_for_a_session_token()
        {
            var api = new TokenApi();
            // The preparer gets the token API and a null second dependency, which neither payment
            // here is expected to need.
            var preparer = new PaymentExtraPreparer(api, null);

            var googleExtra = new PaymentExtra();
            await preparer.Prepare(googleExtra, PaymentMethod.Android);
            var prasExtra = new PaymentExtra();
            await preparer.Prepare(prasExtra, PaymentMethod.Appland);

            // One token request in all, so preparing the Android payment made no call and left its
            // AuthToken null.
            Assert.Equal(1, api.TokenRequests);
            Assert.Null(googleExtra.AuthToken);
            Assert.Equal("pras-token", prasExtra.AuthToken);
        }
    }
}
