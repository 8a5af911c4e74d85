using System;
using System.IO;

namespace Evtero.Content
{
    /// <summary>
    /// What a content type reader reads from: the asset's stream, its name (ResourceInfo) and the content manager
    /// it is read for (whose Game gives the platform's decoders and graphics device).
    /// </summary>
    public class ContentReader
    {
        public ContentReader(Stream baseStream, ResourceInfo resourceInfo, ContentManager contentManager)
        {
            if (baseStream == null)
            {
                throw new ArgumentNullException(nameof(baseStream));
            }
            BaseStream = baseStream;
            ResourceInfo = resourceInfo;
            ContentManager = contentManager;
        }

        public Stream BaseStream { get; private set; }

        public ResourceInfo ResourceInfo { get; private set; }

        public ContentManager ContentManager { get; private set; }
    }
}
