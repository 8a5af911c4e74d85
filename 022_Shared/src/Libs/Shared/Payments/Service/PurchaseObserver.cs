/*
 * Holds verification request and response details, all as strings, including the server status
 * code.
 */
namespace BRITEVEX.Shared.Payments.Service
{
	public class VerificationData
	{
		public string RequestUrl;

		public string RequestParam;

		public string Response;

		public string ServerStatusCode;
        public string Message;
        public string ResponseStatus;
    }
}
