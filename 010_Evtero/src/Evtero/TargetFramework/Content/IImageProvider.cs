/*
 * Decodes an Image from a Stream, with an ImageOption argument or without one.
 */
using System.IO;
using Evtero.Graphics;
using Evtero.Images;

namespace Evtero.Content
{
    public interface IImageProvider
    {
        Image Decode(Stream stream, ImageOption option);
        Image Decode(Stream stream);
    }
}
