/*
 * Image asset info that provides both a URL and a stream.
 */
using System.IO;

namespace SYDENOR.Common.View.ParallaxLayout.Data
{
    public interface IImageStream: IImageUrlAssetInfo, IAssetInfo
    {
        Stream ImageStream { get; }
    }
}
