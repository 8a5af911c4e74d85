/*
 * Maps slots-server replies into UniformResponse. For types that implement IPlainResponse, the
 * body is read directly as T and its ServiceMessage becomes the service block. Other types are
 * read through a wrapper whose Result falls back from result to data. Replies with neither a
 * payload nor a service block are rejected, and the service block's ErrorCode decides success.
 */
using System;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.Dal.Communicators
{
    public class MainServerCommunicator : ServerCommunicator
    {
        public MainServerCommunicator(string baseUrl = null) : base(baseUrl)
        {
        }

        public override UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate)
        {
            SlotsServerResponseDto<T> responseDto;
            if (typeof(IPlainResponse).IsAssignableFrom(typeof(T)))
            {
                responseDto = new SlotsServerResponseDto<T>
                {
                    result = (T) responseDataDelegate(typeof(T))
                };

                var plainResponse = (IPlainResponse) responseDto.result;
                // A null plain result leaves service null too, so such a body is rejected by the
                // check below.
                if (plainResponse != null)
                {
                    responseDto.service = plainResponse.ServiceMessage;
                }
            }
            else
            {
                responseDto = (SlotsServerResponseDto<T>) responseDataDelegate(typeof(SlotsServerResponseDto<T>));
            }

            // Catches bodies that deserialize into an empty wrapper with no payload and no service
            // block.
            if (responseDto.Result == null && responseDto.service == null)
            {
                throw new InvalidResponseException("Both result and service are null. Probably response is incorrectly formed");
            }

            var errorCode = responseDto.service?.ErrorCode ?? 0;
            if (errorCode != 0)
            {
                // An error still carries whatever payload came with it.
                return new UniformResponse<T>(responseDto.Result, errorCode);
            }

            return new UniformResponse<T>(responseDto.Result);
        }

        public override UniformResponse<T> ProcessErrorResponse<T>(
            Func<Type, object> responseDataDelegate)
        {
            var responseDto = (SlotsServerErrorResponseDto) responseDataDelegate(typeof(SlotsServerErrorResponseDto));
            // An error reply needs at least a service block or a top-level code to be usable.
            if(responseDto == null || (responseDto.service == null && !responseDto.code.HasValue))
                throw new InvalidResponseException("Both result and service and code are null. Probably response is incorrectly formed");

            // The service block's code field takes precedence over the top-level code. For
            // example, a reply with no service block and code 7 gives 7.
            var code = responseDto.service != null ? responseDto.service.code : responseDto.code.Value;
            if (code != 0)
            {
                return new UniformResponse<T>(code);
            }
            throw new InvalidResponseException("Response couldn't be deserialized and error code == 0");
        }
    }
}
