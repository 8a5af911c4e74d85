/*
 * Declares loading of a URL as a raw stream, a decoded image or a sprite frame sheet. Each call is
 * async and cancellable, with a forced-reload flag and an HTTP timeout.
 */
using Evtero.Images;
using Evtero.Sprite;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Network
{
    using Image = Evtero.Images.Image;
    public interface IWebImageLoader
    {
        /// <summary>
        /// default(TimeSpan) is TimeSpan.Zero and default(CancellationToken) is
        /// CancellationToken.None; the signature alone does not say whether a zero timeout means no
        /// limit.
        /// </summary>
        Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan));

        Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan));

        Task<Image> LoadAsImage(string url, ImageOption options = default(ImageOption), CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan));

        Task<SpriteFrameSheet> LoadAsSpriteFrameSheet(string url , CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan));
    }
}
