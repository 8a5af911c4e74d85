/*
 * Reads a typed value from a stream, or writes one to it.
 */
using System.IO;

namespace Core.Settings
{
    public interface IObjectSerializer
    {
        T Read<T>(Stream stream);

        void Write<T>(Stream stream, T value);
    }
}
