/*
 * Implements IObjectSerializer with Newtonsoft.Json's default settings, creating a fresh
 * JsonSerializer on each call.
 */
using System.IO;
using Core.Settings;

namespace SYDENOR.Common.Env
{
    using Newtonsoft.Json;

    public class JsonObjectSerializer : IObjectSerializer
    {
        public T Read<T>(Stream stream)
        {
            // Disposing the StreamReader here, or the StreamWriter in Write, also closes the
            // caller's stream, so that stream can't be reused after the call returns.
            using (var streamReader = new StreamReader(stream))
            using (var reader = new JsonTextReader(streamReader))
                return JsonSerializer.CreateDefault().Deserialize<T>(reader);
        }

        public void Write<T>(Stream stream, T value)
        {
            using (var writer = new StreamWriter(stream))
                JsonSerializer.CreateDefault().Serialize(writer, value);
        }
    }
}
