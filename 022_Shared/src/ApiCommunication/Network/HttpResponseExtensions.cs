/*
 * Returns the result only for successful responses and otherwise default(T), such as null for
 * strings, without throwing.
 */
using Core.Http;

namespace ApiCommunication.Network
{
    public static class HttpResponseExtensions
    {
        public static T GetResultSafe<T>(this HttpResponse<T> response)
        {
            return response.IsSuccessful ? response.GetResult() : default(T);
        }
    }
}
