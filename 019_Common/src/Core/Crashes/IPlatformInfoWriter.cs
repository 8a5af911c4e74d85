/*
 * Declares a writer that puts platform details into a text writer.
 */
using System.IO;

namespace Core.Crashes
{
    public interface IPlatformInfoWriter
    {
        void Write(TextWriter writer);
    }
}
