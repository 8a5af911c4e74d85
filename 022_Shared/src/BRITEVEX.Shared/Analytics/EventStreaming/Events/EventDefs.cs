using BRITEVEX.Shared.Analytics.EventStreaming.Service;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    #region VerifyTransaction

    /// <summary>
    /// This event is sent when the verification of the payment has failed.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="requestUrl">Verify request URL</param>
    /// <param name="requestParams">Request parameters (custom data)</param>
    /// <param name="response">Response of the request</param>
    /// <param name="serverStatusCode">Response status code from the server (HTTP status)</param>
    /// <param name="message">Message from the exception</param>
    /// <param name="responseStatus">Response status</param>
    /// <param name="flow">Flow of the event (code execution flow, e.g. buyClassic, buyIcon, ...)</param>
    /// <param name="receipt">Receipt</param>
    /// <param name="signature">Signature</param>
    /// <param name="orderId">order id</param>
    public class VerifyTransactionFailedEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string request_url;
        public string request_params;
        public string response;
        public string server_status_code;
        public string message;
        public string response_status;
        public string flow;
        public string receipt;
        public string signature;
        public string order_id;

        public VerifyTransactionFailedEvent(object productType, object productName, object transactionId, object requestUrl, object requestParams, object response, object serverStatusCode, object message, object responseStatus, object flow, object receipt, object signature, object orderId) : base("VERIFY_TRANSACTION_FAILED")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.request_url = requestUrl != null ? requestUrl.ToString() : null;
            this.request_params = requestParams != null ? requestParams.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.server_status_code = serverStatusCode != null ? serverStatusCode.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            this.order_id = orderId != null ? orderId.ToString() : null;
        }
    }

    #endregion

    #region GetTranStatus

    /// <summary>
    /// Description: This event is sent at the beginning of the wait for the server to verify the transaction.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="requestUrl">Verify request URL</param>
    /// <param name="requestParams">Request parameters (custom data)</param>
    /// <param name="response">Response of the request</param>
    /// <param name="serverStatusCode">Response status code from the server (HTTP status)</param>
    /// <param name="message">Message from the exception</param>
    /// <param name="responseStatus">Response status</param>
    /// <param name="flow">Flow of the event (code execution flow, e.g. buyClassic, buyIcon, ...)</param>
    /// <param name="receipt">Receipt</param>
    /// <param name="signature">Signature</param>
    /// <param name="orderId">N/A</param>
    public class GetTranStatusWaitingEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string request_url;
        public string request_params;
        public string response;
        public string server_status_code;
        public string message;
        public string response_status;
        public string flow;
        public string receipt;
        public string signature;
        public string order_id;

        public GetTranStatusWaitingEvent(object productType, object productName, object transactionId, object requestUrl, object requestParams, object response, object serverStatusCode, object message, object responseStatus, object flow, object receipt, object signature, object orderId) : base("GET_TRAN_STATUS_WAITING")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.request_url = requestUrl != null ? requestUrl.ToString() : null;
            this.request_params = requestParams != null ? requestParams.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.server_status_code = serverStatusCode != null ? serverStatusCode.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            this.order_id = orderId != null ? orderId.ToString() : null;
        }
    }

    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="requestUrl">Verify request URL</param>
    /// <param name="requestParams">Request parameters (custom data)</param>
    /// <param name="response">Response of the request</param>
    /// <param name="serverStatusCode">Response status code from the server (HTTP status)</param>
    /// <param name="message">Message from the exception</param>
    /// <param name="responseStatus">Response status</param>
    /// <param name="flow">Flow of the event (code execution flow, e.g. buyClassic, buyIcon, ...)</param>
    /// <param name="receipt">Receipt</param>
    /// <param name="signature">Signature</param>
    /// <param name="orderId">N/A</param>
    public class GetTranStatusResponseEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string request_url;
        public string request_params;
        public string response;
        public string server_status_code;
        public string message;
        public string response_status;
        public string flow;
        public string receipt;
        public string signature;
        public string order_id;

        public GetTranStatusResponseEvent(object productType, object productName, object transactionId, object requestUrl, object requestParams, object response, object serverStatusCode, object message, object responseStatus, object flow, object receipt, object signature, object orderId) : base("GET_TRAN_STATUS_RESPONSE")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.request_url = requestUrl != null ? requestUrl.ToString() : null;
            this.request_params = requestParams != null ? requestParams.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.server_status_code = serverStatusCode != null ? serverStatusCode.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            this.order_id = orderId != null ? orderId.ToString() : null;
        }
    }

    /// <summary>
    /// Description: This event is sent when the player has been waiting for too long
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="requestUrl">Verify request URL</param>
    /// <param name="requestParams">Request parameters (custom data)</param>
    /// <param name="response">Response of the request</param>
    /// <param name="serverStatusCode">Response status code from the server (HTTP status)</param>
    /// <param name="message">Message from the exception</param>
    /// <param name="responseStatus">Response status</param>
    /// <param name="flow">Flow of the event (code execution flow, e.g. buyClassic, buyIcon, ...)</param>
    /// <param name="receipt">Receipt</param>
    /// <param name="signature">Signature</param>
    /// <param name="orderId">Transaction id in our DB</param>
    public class GetTranStatusFailedEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string request_url;
        public string request_params;
        public string response;
        public string server_status_code;
        public string message;
        public string response_status;
        public string flow;
        public string receipt;
        public string signature;
        public string order_id;

        public GetTranStatusFailedEvent(object productType, object productName, object transactionId, object requestUrl, object requestParams, object response, object serverStatusCode, object message, object responseStatus, object flow, object receipt, object signature, object orderId) : base("GET_TRAN_STATUS_FAILED")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.request_url = requestUrl != null ? requestUrl.ToString() : null;
            this.request_params = requestParams != null ? requestParams.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.server_status_code = serverStatusCode != null ? serverStatusCode.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            this.order_id = orderId != null ? orderId.ToString() : null;
        }
    }

    #endregion

    #region Initialization

    /// <summary>
    /// Description: Event for initializing a game
    /// </summary>
    public class InitStartedEvent : EventBase
    {
        public InitStartedEvent() : base("INIT_STARTED")
        {
        }
    }

    /// <summary>
    /// Description: Async initialization logic was finished (initialization is complete)
    /// </summary>
    public class InitFinishedEvent : EventBase
    {
        public InitFinishedEvent() : base("INIT_FINISHED")
        {
        }
    }

    /// <summary>
    /// Description: Async initialization logic was failed (initialization is incomplete)
    /// </summary>
    public class InitFailedEvent : EventBase
    {
        public InitFailedEvent() : base("INIT_FAILED")
        {
        }
    }

    #endregion

    #region Pending

    /// <summary>
    /// This event is sent when the store service returns a response to the get pending purchases request.
    /// </summary>
    /// <param name="response">String format of the response object (SKPaymentTransaction (iOS), JSON object (Google))</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class GetPendingPurchasesResponseEvent : EventBase
    {
        public string response;
        public string flow;

        public GetPendingPurchasesResponseEvent(object response, object flow) : base("GET_PENDING_PURCHASES_RESPONSE")
        {
            this.response = response != null ? response.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the store service failed to obtain a response from getting pending purchases.
    /// </summary>
    /// <param name="message">Reason of the failure</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class GetPendingPurchasesFailedEvent : EventBase
    {
        public string message;
        public string flow;

        public GetPendingPurchasesFailedEvent(object message, object flow) : base("GET_PENDING_PURCHASES_FAILED")
        {
            this.message = message != null ? message.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    #endregion

    #region Launch

    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class LaunchStoreViewAttemptEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string flow;

        public LaunchStoreViewAttemptEvent(object productType, object productName, object transactionId, object flow) : base("LAUNCH_STORE_VIEW_ATTEMPT")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <summary>
    /// Description: This event is sent when the store service launched the OS-specific payment processor view/process (Google Play and Apple App Store).
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="response">Response object in a string format (Google: Intent, iOS: SKPayment)</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class LaunchStoreViewResponseEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string response;
        public string flow;

        public LaunchStoreViewResponseEvent(object productType, object productName, object transactionId, object response, object flow) : base("LAUNCH_STORE_VIEW_RESPONSE")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the store service failed to launch the OS-specific payment processor view/process (Google Play and Apple App Store).
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="message">Reason of the failure</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class LaunchStoreViewFailedEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string message;
        public string flow;

        public LaunchStoreViewFailedEvent(object productType, object productName, object transactionId, object message, object flow) : base("LAUNCH_STORE_VIEW_FAILED")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    #endregion

    #region Purchase

    /// <summary>
    /// This event is sent when the OS-specific payment processor (Google Play and Apple App Store) returns a response to the purchase request.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="response">Response object in a string format (Google: JSON)</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class PurchaseResponseEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string response;
        public string flow;

        public PurchaseResponseEvent(object productType, object productName, object transactionId, object response, object flow) : base("PURCHASE_RESPONSE")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the OS-specific payment processor (Google Play and Apple App Store) returns a canceled response to the purchase request.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="response">Response object in a string format (Google: JSON)</param>
    /// <param name="message">Reason of the cancellation</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class PurchaseCancelledEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string response;
        public string message;
        public string flow;

        public PurchaseCancelledEvent(object productType, object productName, object transactionId, object response, object message, object flow) : base("PURCHASE_CANCELLED")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="response">Response object in a string format (Google: JSON)</param>
    /// <param name="message">Reason of the failure</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class PurchaseFailedEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string response;
        public string message;
        public string flow;

        public PurchaseFailedEvent(object productType, object productName, object transactionId, object response, object message, object flow) : base("PURCHASE_FAILED")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <summary>
    /// Description: This event is sent when the OS-specific payment processor responds with an unexpected response code.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="message">Unexpected response code</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class UnexpectedPurchaseResponseEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string message;
        public string flow;

        public UnexpectedPurchaseResponseEvent(object productType, object productName, object transactionId, object message, object flow) : base("UNEXPECTED_PURCHASE_RESPONSE")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    #endregion

    #region Consume

    /// <summary>
    /// This event is sent when the OS-specific payment processor (Google Play and Apple App Store) returns a response to a consume request.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="responseStatus">Response status</param>
    /// <param name="receipt">Receipt</param>
    /// <param name="signature">Signature</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class ConsumeResponseEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string response_status;
        public string receipt;
        public string signature;
        public string flow;

        public ConsumeResponseEvent(object productType, object productName, object transactionId, object responseStatus, object receipt, object signature, object flow) : base("CONSUME_RESPONSE")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the OS-specific payment processor (Google Play and Apple App Store) failed to obtain a response from a consume request.
    /// </summary>
    /// <param name="productType">Product type</param>
    /// <param name="productName">Product name</param>
    /// <param name="transactionId">Transaction Id</param>
    /// <param name="responseStatus">Response status</param>
    /// <param name="message">Reason of the failure</param>
    /// <param name="receipt">Receipt</param>
    /// <param name="signature">Signature</param>
    /// <param name="flow">Flow of the event (code execution flow)</param>
    public class ConsumeFailedEvent : EventBase
    {
        public string product_type;
        public string product_name;
        public string transaction_id;
        public string response_status;
        public string message;
        public string receipt;
        public string signature;
        public string flow;

        public ConsumeFailedEvent(object productType, object productName, object transactionId, object responseStatus, object message, object receipt, object signature, object flow) : base("CONSUME_FAILED")
        {
            this.product_type = productType != null ? productType.ToString() : null;
            this.product_name = productName != null ? productName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
        }
    }

    #endregion

    #region SkProducts

    /// <summary>
    /// Description: this event is sent when validation of the product list is in progress (iOS only).
    /// </summary>
    /// <param name="actionRequest">A string containing a list of product ids per request</param>
    /// <param name="actionResponse">Response object in a string format</param>
    /// <param name="userLocalTime">User time when the request was sent</param>
    /// <param name="transactionId">Transaction Id</param>
    public class SkValidateProductsEvent : EventBase
    {
        public string action_request;
        public string action_response;
        public string user_local_time;
        public string transaction_id;

        public SkValidateProductsEvent(object actionRequest, object actionResponse, object userLocalTime, object transactionId) : base("SK_VALIDATE_PRODUCTS")
        {
            this.action_request = actionRequest != null ? actionRequest.ToString() : null;
            this.action_response = actionResponse != null ? actionResponse.ToString() : null;
            this.user_local_time = userLocalTime != null ? userLocalTime.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
        }
    }

    #endregion

    #region SkPayment

    /// <summary>
    /// This event is sent when the payment has been added to the payment request queue (iOS only)
    /// </summary>
    /// <param name="actionRequest">A string containing a product id per request</param>
    /// <param name="userLocalTime">User time when the request was sent</param>
    /// <param name="transactionId">Transaction Id</param>
    public class SkAddPaymentEvent : EventBase
    {
        public string action_request;
        public string user_local_time;
        public string transaction_id;

        public SkAddPaymentEvent(object actionRequest, object userLocalTime, object transactionId) : base("SK_ADD_PAYMENT")
        {
            this.action_request = actionRequest != null ? actionRequest.ToString() : null;
            this.user_local_time = userLocalTime != null ? userLocalTime.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the store service is notified of a new transaction (iOS only)
    /// </summary>
    /// <param name="actionRequest">A string containing a payment added with its product id</param>
    /// <param name="actionResponse">Response object in a string format</param>
    /// <param name="userLocalTime">User time when the request was sent</param>
    public class SkUpdatedTransactionEvent : EventBase
    {
        public string action_request;
        public string action_response;
        public string user_local_time;

        public SkUpdatedTransactionEvent(object actionRequest, object actionResponse, object userLocalTime) : base("SK_UPDATED_TRANSACTION")
        {
            this.action_request = actionRequest != null ? actionRequest.ToString() : null;
            this.action_response = actionResponse != null ? actionResponse.ToString() : null;
            this.user_local_time = userLocalTime != null ? userLocalTime.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a successfully verified transaction is being requested to be finished (iOS only)
    /// </summary>
    /// <param name="actionRequest">Apple transaction Id</param>
    /// <param name="userLocalTime">User time when the request was sent</param>
    /// <param name="appleTransactionId">Apple transaction Id</param>
    /// <param name="transactionId">Transaction Id</param>
    public class SkFinishTransactionEvent : EventBase
    {
        public string action_request;
        public string user_local_time;
        public string apple_transaction_id;
        public string transaction_id;

        public SkFinishTransactionEvent(object actionRequest, object userLocalTime, object appleTransactionId, object transactionId) : base("SK_FINISH_TRANSACTION")
        {
            this.action_request = actionRequest != null ? actionRequest.ToString() : null;
            this.user_local_time = userLocalTime != null ? userLocalTime.ToString() : null;
            this.apple_transaction_id = appleTransactionId != null ? appleTransactionId.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a verified transaction couldn't be finalized.
    /// </summary>
    /// <param name="actionRequest">Apple transaction Id</param>
    /// <param name="userLocalTime">User time when the request was sent</param>
    /// <param name="appleTransactionId">Apple transaction Id</param>
    public class SkUnrecoverableTransactionEvent : EventBase
    {
        public string action_request;
        public string user_local_time;
        public string apple_transaction_id;

        public SkUnrecoverableTransactionEvent(object actionRequest, object userLocalTime, object appleTransactionId) : base("SK_UNRECOVERABLE_TRANSACTION")
        {
            this.action_request = actionRequest != null ? actionRequest.ToString() : null;
            this.user_local_time = userLocalTime != null ? userLocalTime.ToString() : null;
            this.apple_transaction_id = appleTransactionId != null ? appleTransactionId.ToString() : null;
        }
    }

    #endregion

    #region Payment

    public class PaymentDisabledEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string cost;

        public PaymentDisabledEvent(object paymentType, object mobileProductName, object cost) : base("PAYMENT_DISABLED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
        }
    }

    /// <summary>
    /// Description: This event is sent when payment attempt is made while the payments are temporarily unavailable (Received premature IPN).
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="cost">Value of the transaction in currency</param>
    public class PaymentRestrictedEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string cost;

        public PaymentRestrictedEvent(object paymentType, object mobileProductName, object cost) : base("PAYMENT_RESTRICTED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when payment transaction is initialized.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="cost">Value of the transaction in currency</param>
    public class PaymentStartedEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string cost;

        public PaymentStartedEvent(object paymentType, object mobileProductName, object cost) : base("PAYMENT_STARTED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the payment is successful.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    public class PaymentSuccessEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;

        public PaymentSuccessEvent(object paymentType, object mobileProductName, object transactionId, object cost) : base("PAYMENT_SUCCESS")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the payment is canceled on the mobile device.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    public class PaymentCanceledEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;

        public PaymentCanceledEvent(object paymentType, object mobileProductName, object transactionId, object cost) : base("PAYMENT_CANCELED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the payment fails because of a failed purchase.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    /// <param name="paymentError">Payment error string (used when the failure reason can't be mapped to an enum)</param>
    /// <param name="purchaseError">Purchase error</param>
    public class PaymentPurchaseFailedEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;
        public string payment_error;
        public string purchase_error;

        public PaymentPurchaseFailedEvent(object paymentType, object mobileProductName, object transactionId, object cost, object paymentError, object purchaseError) : base("PAYMENT_PURCHASE_FAILED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.payment_error = paymentError != null ? paymentError.ToString() : null;
            this.purchase_error = purchaseError != null ? purchaseError.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the payment fails because verification of the payment fails.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    /// <param name="paymentError">Payment error string (used when the failure reason can't be mapped to an enum)</param>
    /// <param name="purchaseError">Purchase error</param>
    /// <param name="verifyStatus">Operational status of transaction verification</param>
    /// <param name="transactionStatus">Transaction status</param>
    /// <param name="payment">String of transaction data</param>
    public class PaymentVerifyFailedEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;
        public string payment_error;
        public string purchase_error;
        public string verify_status;
        public string transaction_status;
        public string payment;

        public PaymentVerifyFailedEvent(object paymentType, object mobileProductName, object transactionId, object cost, object paymentError, object purchaseError, object verifyStatus, object transactionStatus, object payment) : base("PAYMENT_VERIFY_FAILED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.payment_error = paymentError != null ? paymentError.ToString() : null;
            this.purchase_error = purchaseError != null ? purchaseError.ToString() : null;
            this.verify_status = verifyStatus != null ? verifyStatus.ToString() : null;
            this.transaction_status = transactionStatus != null ? transactionStatus.ToString() : null;
            this.payment = payment != null ? payment.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when the payment fails because the purchase succeeded but the payment status is unknown (unexpected exception happened somewhere along the way)
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    /// <param name="paymentError">Payment error string (used when the failure reason can't be mapped to an enum)</param>
    /// <param name="purchaseError">Purchase error</param>
    /// <param name="verifyStatus">Operational status of transaction verification</param>
    /// <param name="transactionStatus">Transaction status</param>
    /// <param name="payment">String of transaction data</param>
    public class PaymentLostEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;
        public string payment_error;
        public string purchase_error;
        public string verify_status;
        public string transaction_status;
        public string payment;

        public PaymentLostEvent(object paymentType, object mobileProductName, object transactionId, object cost, object paymentError, object purchaseError, object verifyStatus, object transactionStatus, object payment) : base("PAYMENT_LOST")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.payment_error = paymentError != null ? paymentError.ToString() : null;
            this.purchase_error = purchaseError != null ? purchaseError.ToString() : null;
            this.verify_status = verifyStatus != null ? verifyStatus.ToString() : null;
            this.transaction_status = transactionStatus != null ? transactionStatus.ToString() : null;
            this.payment = payment != null ? payment.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a stalled payment is resolved (the waiting state is canceled).
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    /// <param name="transactionStatus">Status of the transaction (enum)</param>
    public class PaymentRecoveredEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;
        public string transaction_status;

        public PaymentRecoveredEvent(object paymentType, object mobileProductName, object transactionId, object cost, object transactionStatus) : base("PAYMENT_RECOVERED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.transaction_status = transactionStatus != null ? transactionStatus.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when recovery attempt of a stalled payment fails.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    /// <param name="transactionStatus">Status of the transaction (enum)</param>
    public class PaymentRecoveryFailedEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;
        public string transaction_status;

        public PaymentRecoveryFailedEvent(object paymentType, object mobileProductName, object transactionId, object cost, object transactionStatus) : base("PAYMENT_RECOVERY_FAILED")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.transaction_status = transactionStatus != null ? transactionStatus.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when recovery timeout has elapsed for a stalled payment.
    /// </summary>
    /// <param name="paymentType">Payment type</param>
    /// <param name="mobileProductName">Mobile product name</param>
    /// <param name="transactionId">Transaction ID</param>
    /// <param name="cost">Value of the transaction in currency</param>
    /// <param name="transactionStatus">Status of the transaction (enum)</param>
    public class PaymentRecoveryLostEvent : EventBase
    {
        public string payment_type;
        public string mobile_product_name;
        public string transaction_id;
        public string cost;
        public string transaction_status;

        public PaymentRecoveryLostEvent(object paymentType, object mobileProductName, object transactionId, object cost, object transactionStatus) : base("PAYMENT_RECOVERY_LOST")
        {
            this.payment_type = paymentType != null ? paymentType.ToString() : null;
            this.mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.transaction_id = transactionId != null ? transactionId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.transaction_status = transactionStatus != null ? transactionStatus.ToString() : null;
        }
    }

    #endregion

    #region Facebook

    public class FacebookLoginEvent : EventBase
    {
        public string action;
        public string source;
        public string permissions_set;
        public string permissions_declined;
        public string has_fb_app;
        public string graph_api;

        public FacebookLoginEvent(object action, object source, object permissionsSet, object permissionsDeclined, object hasFbApp, object graphApi) : base("FACEBOOK_LOGIN")
        {
            this.action = action != null ? action.ToString() : null;
            this.source = source != null ? source.ToString() : null;
            this.permissions_set = permissionsSet != null ? permissionsSet.ToString() : null;
            this.permissions_declined = permissionsDeclined != null ? permissionsDeclined.ToString() : null;
            this.has_fb_app = hasFbApp != null ? hasFbApp.ToString() : null;
            this.graph_api = graphApi != null ? graphApi.ToString() : null;
        }
    }

    public class FacebookShareEvent : EventBase
    {
        public string type;
        public string action;
        public string has_fb_app;

        public FacebookShareEvent(object type, object action, object hasFbApp) : base("FACEBOOK_SHARE")
        {
            this.type = type != null ? type.ToString() : null;
            this.action = action != null ? action.ToString() : null;
            this.has_fb_app = hasFbApp != null ? hasFbApp.ToString() : null;
        }
    }

    public class FacebookPermissionsFlowEvent : EventBase
    {
        public string action;
        public string permissions;
        public string source;
        public string popup;

        public FacebookPermissionsFlowEvent(object action, object permissions, object source, object popup) : base("FACEBOOK_PERMISSIONS_FLOW")
        {
            this.action = action != null ? action.ToString() : null;
            this.permissions = permissions != null ? permissions.ToString() : null;
            this.source = source != null ? source.ToString() : null;
            this.popup = popup != null ? popup.ToString() : null;
        }
    }

    public class FacebookErrorEvent : EventBase
    {
        public string error_code;
        public string error_description;
        public string source;
        public string request;

        public FacebookErrorEvent(object errorCode, object errorDescription, object source, object request) : base("FACEBOOK_ERROR")
        {
            this.error_code = errorCode != null ? errorCode.ToString() : null;
            this.error_description = errorDescription != null ? errorDescription.ToString() : null;
            this.source = source != null ? source.ToString() : null;
            this.request = request != null ? request.ToString() : null;
        }
    }

    #endregion

    #region Gcp

    /// <summary>
    /// Description: Upon arrival of envelope with loot_action collect_all the game fires this event.
    /// </summary>
    public class GcpDialogCollectAllEvent : EventBase
    {
        public GcpDialogCollectAllEvent() : base("GCP_DIALOG_COLLECT_ALL")
        {
        }
    }

    #endregion

    #region App Open : Money flow tracking effectiveness of app push initiated login

    /// <summary>
    /// This event is sent when open the application.
    /// </summary>
    /// <param name="action">Open app action (gcp_alert, push, push_open, other)</param>
    public class AppOpenReasonEvent : EventBase
    {
        public string action;

        public AppOpenReasonEvent(object action) : base("APP_OPEN_REASON")
        {
            this.action = action != null ? action.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when open the application.
    /// </summary>
    /// <param name="action">Bool, login started by push</param>
    public class AppOpenStatisticsEvent : EventBase
    {
        public string action;

        public AppOpenStatisticsEvent(object action) : base("APP_OPEN_STATISTICS")
        {
            this.action = action != null ? action.ToString() : null;
        }
    }

    #endregion

    #region Coupons

    /// <summary>
    /// This event is sent when coupon was received from the server.
    /// </summary>
    /// <param name="couponToken">bundle.gcp.stash.coupons[].token_id - coupon token</param>
    /// <param name="errorDescription">Error description</param>
    public class CouponCollectionEvent : EventBase
    {
        public string coupon_token;
        public string error_description;

        public CouponCollectionEvent(object couponToken, object errorDescription) : base("COUPON_COLLECTION")
        {
            this.coupon_token = couponToken != null ? couponToken.ToString() : null;
            this.error_description = errorDescription != null ? errorDescription.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when awards map was loaded from the server.
    /// </summary>
    /// <param name="url">URL for the download</param>
    public class AssetsMapDownloadedEvent : EventBase
    {
        public string url;

        public AssetsMapDownloadedEvent(object url) : base("ASSETS_MAP_DOWNLOADED")
        {
            this.url = url != null ? url.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when an error occurred while downloading the assets map.
    /// </summary>
    /// <param name="url">URL for the download</param>
    /// <param name="errorDescription">Error description</param>
    public class AssetsMapErrorEvent : EventBase
    {
        public string url;
        public string error_description;

        public AssetsMapErrorEvent(object url, object errorDescription) : base("ASSETS_MAP_ERROR")
        {
            this.url = url != null ? url.ToString() : null;
            this.error_description = errorDescription != null ? errorDescription.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when assets map response has invalid format.
    /// </summary>
    /// <param name="url">URL for the download</param>
    /// <param name="errorDescription">Error description</param>
    public class AssetsMapInvalidEvent : EventBase
    {
        public string url;
        public string error_description;

        public AssetsMapInvalidEvent(object url, object errorDescription) : base("ASSETS_MAP_INVALID")
        {
            this.url = url != null ? url.ToString() : null;
            this.error_description = errorDescription != null ? errorDescription.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a response does not have the ETag header and the downloading is pending.
    /// </summary>
    /// <param name="package">name of the package</param>
    /// <param name="pkgVersion">package version</param>
    /// <param name="url">URL for the download</param>
    public class PackagePendingEvent : EventBase
    {
        public string package;
        public string pkg_version;
        public string url;

        public PackagePendingEvent(object package, object pkgVersion, object url) : base("PACKAGE_PENDING")
        {
            this.package = package != null ? package.ToString() : null;
            this.pkg_version = pkgVersion != null ? pkgVersion.ToString() : null;
            this.url = url != null ? url.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a package is being downloaded.
    /// </summary>
    /// <param name="package">name of the package</param>
    /// <param name="pkgVersion">package version</param>
    /// <param name="url">URL for the download</param>
    public class PackageRequestedEvent : EventBase
    {
        public string package;
        public string pkg_version;
        public string url;

        public PackageRequestedEvent(object package, object pkgVersion, object url) : base("PACKAGE_REQUESTED")
        {
            this.package = package != null ? package.ToString() : null;
            this.pkg_version = pkgVersion != null ? pkgVersion.ToString() : null;
            this.url = url != null ? url.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a package was downloaded.
    /// </summary>
    /// <param name="package">name of the package</param>
    /// <param name="pkgVersion">package version</param>
    /// <param name="url">URL for the download</param>
    public class PackageDownloadedEvent : EventBase
    {
        public string package;
        public string pkg_version;
        public string url;

        public PackageDownloadedEvent(object package, object pkgVersion, object url) : base("PACKAGE_DOWNLOADED")
        {
            this.package = package != null ? package.ToString() : null;
            this.pkg_version = pkgVersion != null ? pkgVersion.ToString() : null;
            this.url = url != null ? url.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a downloaded file is missing.
    /// </summary>
    /// <param name="package">name of the package</param>
    /// <param name="pkgVersion">package version</param>
    /// <param name="url">URL for the download</param>
    public class PackageMissingEvent : EventBase
    {
        public string package;
        public string pkg_version;
        public string url;

        public PackageMissingEvent(object package, object pkgVersion, object url) : base("PACKAGE_MISSING")
        {
            this.package = package != null ? package.ToString() : null;
            this.pkg_version = pkgVersion != null ? pkgVersion.ToString() : null;
            this.url = url != null ? url.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when an error occurred while downloading the package.
    /// </summary>
    /// <param name="package">name of the package</param>
    /// <param name="pkgVersion">package version</param>
    /// <param name="url">URL for the download</param>
    /// <param name="errorDescription">Error description</param>
    public class PackageErrorEvent : EventBase
    {
        public string package;
        public string pkg_version;
        public string url;
        public string error_description;

        public PackageErrorEvent(object package, object pkgVersion, object url, object errorDescription) : base("PACKAGE_ERROR")
        {
            this.package = package != null ? package.ToString() : null;
            this.pkg_version = pkgVersion != null ? pkgVersion.ToString() : null;
            this.url = url != null ? url.ToString() : null;
            this.error_description = errorDescription != null ? errorDescription.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a timeout error occurred while downloading the package.
    /// </summary>
    /// <param name="package">name of the package</param>
    /// <param name="pkgVersion">package version</param>
    /// <param name="url">URL for the download</param>
    public class PackageTimeoutEvent : EventBase
    {
        public string package;
        public string pkg_version;
        public string url;

        public PackageTimeoutEvent(object package, object pkgVersion, object url) : base("PACKAGE_TIMEOUT")
        {
            this.package = package != null ? package.ToString() : null;
            this.pkg_version = pkgVersion != null ? pkgVersion.ToString() : null;
            this.url = url != null ? url.ToString() : null;
        }
    }

    /// <summary>
    /// This event is sent when a promotion dialog impression is fired.
    /// </summary>
    /// <param name="promotionDialogTypeId">type of a promotion dialog</param>
    /// <param name="funnelId">specific identifier for a different buy coins dialog configuration</param>
    public class PromotionDialogImpressionEvent : EventBase
    {
        public string promotion_dialog_type_id;
        public string funnel_id;

        public PromotionDialogImpressionEvent(object promotionDialogTypeId, object funnelId) : base("PROMOTION_DIALOG_IMPRESSION")
        {
            this.promotion_dialog_type_id = promotionDialogTypeId != null ? promotionDialogTypeId.ToString() : null;
            this.funnel_id = funnelId != null ? funnelId.ToString() : null;
        }
    }

    #endregion

    #region MGAP

    /// <summary>
    /// This class describes MGAP impression success event
    /// </summary>
    /// <param name="origTranId">original transaction id</param>
    /// <param name="mgapCost">cost of mgap_impression action</param>
    /// <param name="poId">po_id for the new impression</param>
    public class MgapImpressionSuccessEvent : EventBase
    {
        public string orig_tran_id;
        public string mgap_cost;
        public string po_id;

        public MgapImpressionSuccessEvent(object origTranId, object mgapCost, object poId) : base("MGAP_IMPRESSION_SUCCESS")
        {
            this.orig_tran_id = origTranId != null ? origTranId.ToString() : null;
            this.mgap_cost = mgapCost != null ? mgapCost.ToString() : null;
            this.po_id = poId != null ? poId.ToString() : null;
        }
    }

    /// <summary>
    /// This class describes MGAP impression fail event
    /// </summary>
    /// <param name="origTranId">original transaction id</param>
    /// <param name="mgapCost">cost of mgap_impression action</param>
    public class MgapImpressionFailEvent : EventBase
    {
        public string orig_tran_id;
        public string mgap_cost;

        public MgapImpressionFailEvent(object origTranId, object mgapCost) : base("MGAP_IMPRESSION_FAIL")
        {
            this.orig_tran_id = origTranId != null ? origTranId.ToString() : null;
            this.mgap_cost = mgapCost != null ? mgapCost.ToString() : null;
        }
    }

    /// <summary>
    /// This class describes MGAP user action event
    /// </summary>
    /// <param name="origTranId">original transaction id</param>
    /// <param name="userAction">user action</param>
    public class MgapUserActionEvent : EventBase
    {
        public enum UserActions
        {
            Allow,
            Close,
        }

        public string orig_tran_id;
        public string user_action;

        public MgapUserActionEvent(object origTranId, object userAction) : base("MGAP_USER_ACTION")
        {
            this.orig_tran_id = origTranId != null ? origTranId.ToString() : null;
            this.user_action = userAction != null ? userAction.ToString() : null;
        }
    }

    /// <summary>
    /// This class describes MGAP game user action event
    /// </summary>
    /// <param name="origTranId">original transaction id</param>
    /// <param name="mgapId">mgap id</param>
    /// <param name="winningMultiplier">winning multiplier</param>
    /// <param name="origTransactionCoins">original transaction coins</param>
    /// <param name="winTotalCoinsAmount">win total coins amount</param>
    /// <param name="mgapCost">buy impression cost</param>
    public class MgapGameUserActionEvent : EventBase
    {
        public string orig_tran_id;
        public string mgap_id;
        public string winning_multiplier;
        public string orig_transaction_coins;
        public string win_total_coins_amount;
        public string mgap_cost;

        public MgapGameUserActionEvent(object origTranId, object mgapId, object winningMultiplier, object origTransactionCoins, object winTotalCoinsAmount, object mgapCost) : base("MGAP_GAME_USER_ACTION")
        {
            this.orig_tran_id = origTranId != null ? origTranId.ToString() : null;
            this.mgap_id = mgapId != null ? mgapId.ToString() : null;
            this.winning_multiplier = winningMultiplier != null ? winningMultiplier.ToString() : null;
            this.orig_transaction_coins = origTransactionCoins != null ? origTransactionCoins.ToString() : null;
            this.win_total_coins_amount = winTotalCoinsAmount != null ? winTotalCoinsAmount.ToString() : null;
            this.mgap_cost = mgapCost != null ? mgapCost.ToString() : null;
        }
    }

    #endregion
}
