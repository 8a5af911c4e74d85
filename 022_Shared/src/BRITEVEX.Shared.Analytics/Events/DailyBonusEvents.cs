/*
 * Builds analytics events for the daily mega bonus: client-side ready clicks and errors, and one
 * event for each get, spin or collect API call. The API methods first pass the ApiResponse through
 * Adapt, which flattens it into a Holder of strings plus a success flag. That flag picks the
 * success or the error ES method, and the error variants also get the service error code and the
 * HTTP status. Unlike BonusCollectionEvents, bonus types are passed through the enum's ToString,
 * so they go as names.
 */
using ApiCommunication.Network;
using Core.Http;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MegaBonus;

namespace BRITEVEX.Shared.Analytics.Events {
    public static class DailyBonusEvents {
        public static EventStreamEvent MegaBonusReadyClickEvent(BonusTypeId type) {
            return ES.MegaBonusReadyClickEvent(type.ToString());
        }

        public static EventStreamEvent MegaBonusErrorEvent(BonusTypeId type, string message) {
            return ES.MegaBonusErrorEvent(type.ToString(), message);
        }

        #region API events

        /// <summary>
        /// The error event gets the same fields as the success event, plus StatusCode and HttpCode
        /// from the Holder.
        /// </summary>
        public static EventStreamEvent GetMegaBonusEvent(BonusTypeId bonusType, ApiResponse<MegaBonusValuesResponse> apiResponse) {
            var holder = Adapt(apiResponse);

            if (holder.Success) {
                return ES.GetMegaBonusEvent(bonusType.ToString(), holder.Uri, holder.Query, holder.Time, holder.Response);
            }

            return ES.GetMegaBonusErrorEvent(bonusType.ToString(), holder.Uri, holder.Query, holder.Time, holder.Response, holder.StatusCode, holder.HttpCode);
        }

        public static EventStreamEvent SpinMegaBonusEvent(BonusTypeId bonusType, ApiResponse<SpinMegaBonusResponse> apiResponse) {
            var holder = Adapt(apiResponse);

            if (holder.Success) {
                return ES.SpinMegaBonusEvent(bonusType.ToString(), holder.Uri, holder.Query, holder.Time, holder.Response);
            }

            return ES.SpinMegaBonusErrorEvent(bonusType.ToString(), holder.Uri, holder.Query, holder.Time, holder.Response, holder.StatusCode, holder.HttpCode);
        }

        /// <summary>
        /// Both variants also carry the bonus id as a decimal string.
        /// </summary>
        public static EventStreamEvent CollectMegaBonusEvent(BonusTypeId bonusType, long bonusId, ApiResponse<CollectMegaBonusResponse> apiResponse) {
            var holder = Adapt(apiResponse);
            var bonusTypeString = bonusType.ToString();
            var bonusIdString = bonusId.ToString();

            if (holder.Success) {
                return ES.CollectMegaBonusEvent(bonusTypeString, holder.Uri, holder.Query, holder.Time, holder.Response, bonusIdString);
            }

            return ES.CollectMegaBonusErrorEvent(bonusTypeString, holder.Uri, holder.Query, holder.Time, holder.Response, bonusIdString, holder.StatusCode, holder.HttpCode);
        }

        /// <summary>
        /// Expects apiResponse to carry an HttpResponse with a Request, since both are read without
        /// null checks.
        /// </summary>
        private static Holder Adapt<T>(ApiResponse<T> apiResponse) {
            var httpResponse = apiResponse.HttpResponse;
            var uniformResponse = apiResponse.GetResultSafe();
            // A call counts as successful only when the parsed uniform result exists and reports
            // IsSuccessful, so a missing result counts as a failure.
            var success = uniformResponse != null && uniformResponse.IsSuccessful;
            var uri = httpResponse.Request.Uri;
            var query = httpResponse.Request.Query;
            var time = httpResponse.ResponseTime.ToString();
            var response = httpResponse.GetResultSafe();
            // "n/a" marks a missing uniform result; otherwise the field holds its ErrorCode as
            // text.
            var statusCode = uniformResponse == null ? "n/a" : uniformResponse.ErrorCode.ToString();
            // If the status is HttpStatusCode.NotFound, this gives "404 / NotFound": the numeric
            // code, then the value's text. With no status it is "n/a".
            var httpCode = httpResponse.StatusCode.HasValue ? ((int) httpResponse.StatusCode.Value) + " / " + httpResponse.StatusCode.Value : "n/a";

            // The body text goes through UriUtil.Encode before it is put into the event; a null
            // body stays null.
            if (response != null) {
                response = UriUtil.Encode(response);
            }

            return new Holder(success, uri, query, time, response, statusCode, httpCode);
        }

        #endregion

        /// <summary>
        /// Read-only result of Adapt; every field except Success is a string ready to go into an
        /// event.
        /// </summary>
        public class Holder {
            public readonly bool Success;
            public readonly string Uri;
            public readonly string Query;
            public readonly string Time;
            public readonly string Response;
            public readonly string StatusCode;
            public readonly string HttpCode;

            public Holder(bool success, string uri, string query, string time, string response, string statusCode, string httpCode) {
                Success = success;
                Uri = uri;
                Query = query;
                Time = time;
                Response = response;
                StatusCode = statusCode;
                HttpCode = httpCode;
                Query = query;
            }
        }
    }
}
