/*
 * Reads coupon replies, which may be the expected payload or an error object with a nullable code.
 * ProcessResponse deserializes the body as T, then reads the same body again as an error DTO. A
 * nonzero code there turns the result into an error response. A JsonException on that second read
 * is logged and ignored, so the payload stands.
 */
using System;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Newtonsoft.Json;
using SYDENOR.Common.Dal.Model;
using SYDENOR.Common.Logging;
using XLog;

namespace SYDENOR.Common.Dal.Communicators
{
    public class CouponServerCommunicator : ServerCommunicator
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(CouponServerCommunicator));

        public CouponServerCommunicator(string baseUrl = null) : base(baseUrl)
        {

        }

        public override UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate)
        {
            // Read outside the try, so a failure here propagates to the caller.
            var response = (T) responseDataDelegate(typeof(T));

            try
            {
                var responseDto =
                    (CouponServerErrorResponseDto) responseDataDelegate(typeof(CouponServerErrorResponseDto));

                // A missing code and code 0 both mean success.
                if (responseDto.code.HasValue && responseDto.code.Value != 0)
                {
                    return new UniformResponse<T>(responseDto.code.Value);
                }
            }
            catch (JsonException e)
            {
                // Only JSON errors are absorbed here; other exceptions from the second read still
                // propagate.
                Log.Info(LogCategory.Network, "Unexpected error occured.", e);
            }

            return new UniformResponse<T>(response);
        }

        public override UniformResponse<T> ProcessErrorResponse<T>(
            Func<Type, object> responseDataDelegate)
        {
            var responseDto =
                    (CouponServerErrorResponseDto) responseDataDelegate(typeof(CouponServerErrorResponseDto));

            // Same test as in ProcessResponse: only a present, nonzero code counts as an error.
            if (responseDto.code.HasValue && responseDto.code.Value != 0)
            {
                return new UniformResponse<T>(responseDto.code.Value);
            }

            throw new InvalidResponseException("Response couldn't be deserialized and error code == 0");
        }
    }
}
