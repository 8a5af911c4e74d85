/*
 * Fetches payment page layouts from the server, either filtered by page types or for one page id.
 * Each public method defines a local Content function that builds a UniformRequest stamped with
 * the current game session's user and session ids. It then hands that function and an RpcAddress
 * to the request conveyor, whose MakeRequest returns the reply deserialized into
 * PaymentPageTemplateGetPageResponseDto. Content is passed as a delegate rather than a built
 * object, so the session ids are read whenever the conveyor invokes it, not when the method is
 * entered.
 */
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using PaymentPageTemplate.Api.Response;
using BRITEVEX.Contracts.Session;
using SYDENOR.Common.Call;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using System.Collections.Generic;
using BRITEVEX.Payments.API.Model;
using SYDENOR.Common.Dto;

namespace PaymentPageTemplate.Api
{
    public class PaymentPageTemplateApi : IPaymentPageTemplateApi
    {
        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public PaymentPageTemplateApi(IGameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }
        
        /// <summary>
        /// Both RPC addresses target the same server communicator and differ only in the method
        /// name sent.
        /// </summary>
        protected static readonly RpcAddress GetPaymentPageRpc = new RpcAddress(
            ServerCommunicator.PaymentPageTemplate, "paymentPage");
        protected static readonly RpcAddress GetPaymentPageByIdRpc = new RpcAddress(
            ServerCommunicator.PaymentPageTemplate, "paymentPageById");

        /// <summary>
        /// Every parameter is optional. Calling with no arguments sends only the user and session
        /// ids.
        /// </summary>
        public async Task<PaymentPageTemplateGetPageResponseDto> GetPage(PaymentPageType[] pageTypes = null, PaymentPageType comfortZoneType = PaymentPageType.Unknown,
            KeyValuePair<string, string>[] additionalParameters = null)
        {
            object Content()
            {
                UniformRequest request = new UniformRequest().WithUserIdCamelCase(_gameSession.UserId)
                    .WithSessionIdCamelCase(_gameSession.SessionId);

                if (pageTypes != null)
                {
                    // Page types are sent as their integer enum values in string form; for
                    // example, a type whose value is 3 goes out as "3".
                    string[] pageTypesStrings = pageTypes.Select(type => ((int) type).ToString()).ToArray();
                    request.WithField("pageTypes", pageTypesStrings);
                }
                
                // Each additional key-value pair becomes its own string field on the request,
                // after pageTypes.
                if (additionalParameters != null)
                {
                    foreach (KeyValuePair<string, string> parameter in additionalParameters)
                    {
                        request.WithField(parameter.Key, parameter.Value);
                    }
                }

                // Unknown serves as the "not set" default, so comfortZonePageTypeId is sent only
                // for a real type. It goes out as a plain int, unlike pageTypes, which are
                // strings.
                if (comfortZoneType != PaymentPageType.Unknown)
                {
                    request.WithField("comfortZonePageTypeId", (int) comfortZoneType);
                }

                return request;
            }

            PaymentPageTemplateGetPageResponseDto result = await _requestConveyor.MakeRequest<PaymentPageTemplateGetPageResponseDto>(GetPaymentPageRpc, Content, new RequestExecutionParams(false));
            return result;
        }

        /// <summary>
        /// Builds the same request shape as GetPage, with a single pageId field in place of the
        /// type filters and extra parameters.
        /// </summary>
        public async Task<PaymentPageTemplateGetPageResponseDto> GetPageById(int pageId)
        {
            object Content()
            {
                UniformRequest request = new UniformRequest().WithUserIdCamelCase(_gameSession.UserId)
                    .WithSessionIdCamelCase(_gameSession.SessionId)
                    .WithField("pageId", pageId);

                return request;
            }

            PaymentPageTemplateGetPageResponseDto result = await _requestConveyor.MakeRequest<PaymentPageTemplateGetPageResponseDto>(GetPaymentPageByIdRpc, Content, new RequestExecutionParams(false));
            return result;
        }
    }
}
