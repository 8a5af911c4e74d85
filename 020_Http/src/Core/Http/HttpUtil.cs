using System.Text;

namespace Core.Http
{
    public static class HttpUtil
    {
        public static byte[] GetRequestBytes(string query)
        {
            return string.IsNullOrEmpty(query) ? new byte[0] : Encoding.UTF8.GetBytes(query);
        }
    }
}
