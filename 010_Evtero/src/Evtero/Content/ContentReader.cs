/*
 * Bundles the stream being read with the resource's info and the content manager doing the load,
 * so scene readers receive all three together. A null stream is rejected at construction.
 */
using System;
using System.IO;

namespace Evtero.Content
{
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
