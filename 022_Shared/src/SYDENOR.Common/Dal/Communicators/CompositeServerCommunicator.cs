/*
 * Tries several reply formats in turn on the same body. First it checks for a client-API wrapper
 * with a nonzero resultCode. Next it tries the main communicator, and if that throws, the simple
 * one. Error replies go straight to the main communicator. The delegate is called once per
 * attempted format, so it must be able to deserialize the same body more than once.
 */
using System;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model;

namespace SYDENOR.Common.Dal.Communicators
{
    public class CompositeServerCommunicator : ServerCommunicator
    {
        private ServerCommunicator _simpleServerCommunicator;
        private ServerCommunicator _mainServerCommunicator;

        public CompositeServerCommunicator(ServerCommunicator simpleServerCommunicator,ServerCommunicator mainServerCommunicator, string baseUrl = null) : base(baseUrl)
        {
            _simpleServerCommunicator = simpleServerCommunicator;
            _mainServerCommunicator = mainServerCommunicator;
        }

        public override UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate)
        {
            try
            {
                var responseDto = (ClientApiServerResponseDto<T>) responseDataDelegate(
                    typeof(ClientApiServerResponseDto<T>));

                // Only a nonzero resultCode ends the search here. Code 0, a deserialization
                // failure or a bad cast all fall through to the next format.
                if(responseDto.resultCode != 0)
                {
                    // The result's text form is passed as a third argument alongside the code.
                    return new UniformResponse<T>(responseDto.result, responseDto.resultCode, responseDto.result?.ToString());
                }
            }
            catch (Exception)
            {
                // Nothing to do, go forward

            }

            try
            {
                return _mainServerCommunicator.ProcessResponse<T>(responseDataDelegate);
            } 
            catch (Exception)
            {
                // Any exception from the main parser, including its InvalidResponseException,
                // sends the body to the simple parser.
                return _simpleServerCommunicator.ProcessResponse<T>(responseDataDelegate);

            }
        }

        public override UniformResponse<T> ProcessErrorResponse<T>(Func<Type, object> responseDataDelegate)
        {
            return _mainServerCommunicator.ProcessErrorResponse<T>(responseDataDelegate);
        }
    }
}
