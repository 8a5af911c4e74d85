/*
 * Keeps the two most recent HTTP responses in a locked queue and skips any request whose URI
 * contains an ignored path. GetLastResponses joins the held responses with CRLF, using each
 * response's ToString.
 */
using Core.Http;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.ApiCommunication
{
    public class RenvatraHttpResponseHolder
    {
        private const int Capacity = 2;
        private readonly Queue<HttpResponse<string>> _responses = new Queue<HttpResponse<string>>(Capacity);
        private readonly string[] _ignoreList = { "contests/get_contests_list.do" };

        public void HoldResponse(HttpResponse<string> response)
        {
            if (!string.IsNullOrEmpty(response.Request.Uri) && _ignoreList.Any(s => response.Request.Uri.Contains(s))) return; 

            lock (_responses)
            {
                // A full queue drops its oldest entry first: if it holds A and B, adding C leaves
                // B and C.
                if (_responses.Count == Capacity && _responses.Count > 0)
                {
                    _responses.Dequeue();
                }
                _responses.Enqueue(response);
            }
        }

        public string GetLastResponses()
        {
            string responses;
            lock (_responses)
            {
                responses = string.Join("\r\n", _responses);
            }

            return responses;
        }
    }
}
