/*
 * Form URL-encoded media type, the requests' default.
 */
namespace ApiCommunication.Network
{
    public static class RequestContentType
    {
        public const string Encoded = "application/x-www-form-urlencoded";
    }
}
