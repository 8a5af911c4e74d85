/*
 * Maps replies shaped as a data payload plus a service block into UniformResponse, reading the
 * error code from the service block's ErrorCode. A body that deserializes to null is rejected. So
 * is an error reply that carries no nonzero code.
 */
using System;
using ApiCommunication.API;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model;

namespace SYDENOR.Common.Dal.Communicators
{
    public class CommonServerCommunicator : ServerCommunicator
    {
        public CommonServerCommunicator(string baseUrl = null) : base(baseUrl)
        {
        }

        public override UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate)
        {
            var responseDto = (CommonServerResponseDto<T>) responseDataDelegate(typeof(CommonServerResponseDto<T>));

            if (responseDto == null)
            {
                throw new InvalidResponseException("Response couldn't be deserialized");
            }
            // A missing service block counts as code 0, meaning success.
            var errorCode = responseDto.service?.ErrorCode ?? 0;
            if (errorCode != 0)
            {
                // On an error, the data is still handed along with the code.
                return new UniformResponse<T>(responseDto.data, errorCode);
            }
            return new UniformResponse<T>(responseDto.data);
        }

        public override UniformResponse<T> ProcessErrorResponse<T>(
            Func<Type, object> responseDataDelegate)
        { 
            // An error reply without a service block yields code 0 and ends in the throw below.
            var responseDto = (CommonServerErrorResponseDto) responseDataDelegate(typeof(CommonServerErrorResponseDto));
            var code = responseDto.service?.ErrorCode ?? 0;
            if (code != 0)
            {
                return new UniformResponse<T>(code);
            }

            throw new InvalidResponseException("Response couldn't be deserialized and error code == 0");
        }
    }
}
