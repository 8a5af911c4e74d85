/*
 * Exposes one process-wide response holder through a public static field. Both methods forward to
 * whatever instance Current holds at call time.
 */
using Core.Http;

namespace BRITEVEX.Shared.ApiCommunication
{
    public static class HttpResponseHolder
    {
        public static RenvatraHttpResponseHolder Current = new RenvatraHttpResponseHolder();

        public static void HoldResponse(HttpResponse<string> response)
        {
            Current.HoldResponse(response);
        }

        public static string GetLastResponses()
        {
           return Current.GetLastResponses();
        }
    }
}
