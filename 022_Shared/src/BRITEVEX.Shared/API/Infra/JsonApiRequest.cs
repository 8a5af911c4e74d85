/*
 * Fluent builder that collects form fields and custom parameters, then produces an HTTP request
 * whose body format depends on which of them were set. Custom parameters win: once any exists, all
 * form fields and parameters are merged into one JSON object. Otherwise the form fields become a
 * URL-encoded body. With neither, the result is a bodiless JSON POST or a plain GET, chosen by
 * IsPost.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;

namespace BRITEVEX.Shared.API.Infra
{
    public class JsonApiRequest
    {
        private readonly List<KeyValuePair<string, string>> _formFields = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, object> _customParams = new Dictionary<string, object>();

        public JsonApiRequest(string uri, bool isPost = false)
        {
            Uri = uri;
            IsPost = isPost;
        }

        public string Uri { get; }

        public bool IsPost { get; }

        public JsonApiRequest WithFormPost(string name, string value)
        {
            _formFields.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        /// <summary>
        /// Values are assigned by key, so a repeated name keeps only the last value.
        /// </summary>
        public JsonApiRequest WithCustomParam(string name, object value)
        {
            _customParams[name] = value;
            return this;
        }

        public HttpRequest ToHttpRequest()
        {
            if (_customParams.Count > 0)
            {
                var fields = _formFields.ToDictionary(f => f.Key, f => (object)f.Value);
                foreach (var param in _customParams)
                {
                    // A custom parameter overwrites a form field with the same key. ToDictionary
                    // above throws if two form fields share a name.
                    fields[param.Key] = param.Value;
                }
                return new JsonHttpRequest(HttpMethod.Post, Uri, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(fields)), "application/json");
            }

            if (_formFields.Count > 0)
            {
                var form = string.Join("&", _formFields.Select(f => System.Uri.EscapeDataString(f.Key) + "=" + System.Uri.EscapeDataString(f.Value ?? string.Empty)));
                return new JsonHttpRequest(HttpMethod.Post, Uri, Encoding.UTF8.GetBytes(form), "application/x-www-form-urlencoded");
            }

            return IsPost
                ? new JsonHttpRequest(HttpMethod.Post, Uri, null, "application/json")
                : new HttpRequest(HttpMethod.Get, Uri);
        }

        public override string ToString()
        {
            return Uri;
        }
    }
}
