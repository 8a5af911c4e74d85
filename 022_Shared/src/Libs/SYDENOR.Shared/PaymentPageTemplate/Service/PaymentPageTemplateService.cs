/*
 * Fetches payment page templates from the page API and turns each response into a page model.
 * Every call runs inside an execution strategy that returns a new, empty response DTO when a
 * recoverable exception occurs, so the model builder receives an empty response instead of the
 * exception. Both type-based entry points go through GetPaymentPageInternal and differ only in
 * which optional argument they pass on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Utils;
using PaymentPageTemplate.Api;
using PaymentPageTemplate.Api.Response;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.Model.Builder;
using SYDENOR.Common.Utils;
using BRITEVEX.Payments.API.Model;

namespace PaymentPageTemplate.Service
{
    public class PaymentPageTemplateService : IPaymentPageTemplateService
    {
        private readonly IPaymentPageTemplateApi _paymentPageTemplateApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IPaymentPageTemplateModelBuilder _paymentPageTemplateModelBuilder;

        public PaymentPageTemplateService(IPaymentPageTemplateApi paymentPageTemplateApi,
            IExecutionStrategies executionStrategies,
            IPaymentPageTemplateModelBuilder paymentPageTemplateModelBuilder)
        {
            _paymentPageTemplateApi = paymentPageTemplateApi;
            _executionStrategies = executionStrategies;
            _paymentPageTemplateModelBuilder = paymentPageTemplateModelBuilder;
        }

        public async Task<PaymentPageTemplateModel> GetPaymentPageById(int pageId)
        {
            // On a recoverable failure the empty DTO replaces the response, so callers get
            // whatever model the builder makes from an empty response rather than an exception.
            var response = await Exec
                .AsyncBlock(() => _paymentPageTemplateApi.GetPageById(pageId))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, new PaymentPageTemplateGetPageResponseDto()))
                .Build();

            return _paymentPageTemplateModelBuilder.Build(response);
        }
        
        /// <summary>
        /// Sends no additional parameters; comfortZoneType stays Unknown unless the caller supplies
        /// a value.
        /// </summary>
        public Task<PaymentPageTemplateModel> GetPaymentPage(PaymentPageType[] pageTypes, PaymentPageType comfortZoneType = PaymentPageType.Unknown)
        {
            return GetPaymentPageInternal(pageTypes, comfortZoneType);
        }
        
        public Task<PaymentPageTemplateModel> GetPaymentPageWithParameters(PaymentPageType[] pageTypes, KeyValuePair<string,string>[] additionalParameters)
        {
            // The named argument skips comfortZoneType, so a request with parameters always sends
            // PaymentPageType.Unknown as the comfort zone.
            return GetPaymentPageInternal(pageTypes, additionalParameters: additionalParameters);
        }
        
        /// <summary>
        /// Both optional values, including a null additionalParameters, go to GetPage unchanged.
        /// </summary>
        private async Task<PaymentPageTemplateModel> GetPaymentPageInternal(
            PaymentPageType[] pageTypes, 
            PaymentPageType comfortZoneType = PaymentPageType.Unknown,
            KeyValuePair<string,string>[] additionalParameters = null)
        {
            var response = await Exec
                .AsyncBlock(() => _paymentPageTemplateApi.GetPage(pageTypes, comfortZoneType, additionalParameters))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, new PaymentPageTemplateGetPageResponseDto()))
                .Build();

            return _paymentPageTemplateModelBuilder.Build(response);
        }
    }
}
