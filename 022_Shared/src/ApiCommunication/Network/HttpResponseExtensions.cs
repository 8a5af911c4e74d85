using Core.Http;

namespace ApiCommunication.Network
{
    // The form of GetResult that does not throw: the response's result when the request succeeded, else nothing
    // (as ApiResponse.GetResultSafe), for the event and verification logs that record failed responses too.
    public static class HttpResponseExtensions
    {
        public static T GetResultSafe<T>(this HttpResponse<T> response)
        {
            return response.IsSuccessful ? response.GetResult() : default(T);
        }
    }
}
