/*
 * Analyzes an image stream together with its source URL.
 */
using System.IO;

namespace SYDENOR.Common.Utils
{
    public interface IImageStreamAnalyzer
    {
        void AnalyzeStream(Stream stream, string url);
    }
}
