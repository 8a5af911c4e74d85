/*
 * Converts objects to and from JSON text with Newtonsoft.Json, and refuses to run unless the
 * caller is on a background thread. Serialized output comes back as bytes, while input for
 * deserializing is taken as a string.
 */
using System;
using System.Text;
using Evtero.Src.Utils;
using Newtonsoft.Json;

namespace SYDENOR.Common.Network
{
    public class JsonFormatter : IDtoFormatter
    {
        public object Deserialize(Type type, string strData)
        {
            Guard.EnsureThread(Guard.ThreadType.BackThread);

            var dto = JsonConvert.DeserializeObject(strData, type);

            return dto;
        }

        public byte[] Serialize(object dto)
        {
            Guard.EnsureThread(Guard.ThreadType.BackThread);

            var jsonData = JsonConvert.SerializeObject(dto);
            // Encoding.Unicode produces UTF-16 little-endian bytes, so a reader must decode them
            // with the same encoding before deserializing.
            var bytes = Encoding.Unicode.GetBytes(jsonData);

            return bytes;
        }
    }
}
