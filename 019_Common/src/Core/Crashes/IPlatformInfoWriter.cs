using System.IO;

namespace Core.Crashes
{
    /// <summary>Writes the device and app lines that head a crash report.</summary>
    public interface IPlatformInfoWriter
    {
        void Write(TextWriter writer);
    }
}
