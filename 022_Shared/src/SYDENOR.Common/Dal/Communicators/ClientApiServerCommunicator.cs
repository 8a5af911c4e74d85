/*
 * Turns a client-API server reply into a UniformResponse, taking the error code from resultCode or
 * code. The caller's delegate deserializes the body into whatever type it is handed. For types
 * that implement IPlainResponse, the body is read as T itself and its ServiceMessage supplies the
 * code. Other types are read into a wrapper DTO that carries result, code and resultCode.
 */
using System;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.Dal.Communicators
{
    public class ClientApiServerCommunicator : ServerCommunicator
    {
        public ClientApiServerCommunicator(string baseUrl = null) : base(baseUrl)
        {
        }

        public override UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate)
        {
            ClientApiServerResponseDto<T> responseDto;
            if (typeof(IPlainResponse).IsAssignableFrom(typeof(T)))
            {
                responseDto = new ClientApiServerResponseDto<T>
                {
                    result = (T) responseDataDelegate(typeof(T))
                };

                // A null result leaves code at its default of 0, so the reply is treated as a
                // success carrying a null payload.
                var plainResponse = (IPlainResponse) responseDto.result;
                if (plainResponse != null)
                {
                    // A missing ServiceMessage also counts as code 0.
                    responseDto.code = plainResponse.ServiceMessage?.ErrorCode ?? 0;
                }
            }
            else
            {
                responseDto = (ClientApiServerResponseDto<T>) responseDataDelegate(typeof(ClientApiServerResponseDto<T>));
            }

            // A nonzero resultCode takes precedence. For example, resultCode 0 with code 5 gives
            // 5, resultCode 3 with code 9 gives 3, and both 0 means success.
            var code = responseDto.resultCode != 0 ? responseDto.resultCode : responseDto.code;

            if (code != 0)
            {
                return new UniformResponse<T>(responseDto.result, code);
            }

            return new UniformResponse<T>(responseDto.result);
        }

        public override UniformResponse<T> ProcessErrorResponse<T>(
            Func<Type, object> responseDataDelegate)
        {
            var responseDto = (ClientApiServerErrorResponseDto) responseDataDelegate(typeof(ClientApiServerErrorResponseDto));
            var code = responseDto.resultCode != 0 ? responseDto.resultCode : responseDto.code;
            if (code != 0)
            {
                return new UniformResponse<T>(code);
            }

            // An error reply whose two codes are both zero cannot be mapped to an error, so it is
            // rejected.
            throw new InvalidResponseException("Response couldn't be deserialized and error code == 0");
        }
    }
}
