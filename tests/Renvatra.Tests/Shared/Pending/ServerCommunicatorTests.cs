using ApiCommunication.Exceptions;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Network;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // How a common service's answer becomes data or an error code.
    public class ServerCommunicatorTests
    {
        public class BalanceDto
        {
            public long coins;
        }

        private static readonly JsonFormatter Formatter = new JsonFormatter();

        [Fact]
        public void Answer_GivesDataOrErrorCode()
        {
            var communicator = new CommonServerCommunicator("http://127.0.0.1/");

            var ok = communicator.ProcessResponse<BalanceDto>(t => Formatter.Deserialize(t, "{\"data\":{\"coins\":1200},\"service\":{\"errorCode\":0}}"));
            var failed = communicator.ProcessResponse<BalanceDto>(t => Formatter.Deserialize(t, "{\"data\":null,\"service\":{\"code\":-11}}"));

            Assert.True(ok.IsSuccessful);
            Assert.Equal(1200, ok.Data.coins);
            Assert.False(failed.IsSuccessful);
            Assert.Equal(-11, failed.ErrorCode);
        }

        [Fact]
        public void ErrorAnswerWithoutCode_IsInvalid()
        {
            var communicator = new CommonServerCommunicator();

            Assert.Throws<InvalidResponseException>(() =>
                communicator.ProcessErrorResponse<BalanceDto>(t => Formatter.Deserialize(t, "{\"service\":{}}")));
        }
    }
}
