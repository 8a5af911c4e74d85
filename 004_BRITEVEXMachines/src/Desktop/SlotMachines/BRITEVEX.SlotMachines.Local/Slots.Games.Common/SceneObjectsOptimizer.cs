/*
 * Makes video sprites that play the same video share one decoder. Across every object passed in,
 * the first VideoSpriteSceneObject seen for each VideoName keeps its decoder. Later sprites with
 * that name and a different decoder drop their own decoder and take the shared one. The lookup
 * dictionary lives for the whole call, so sharing also happens between separate root objects.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Video;

namespace BRITEVEX.Machines
{
    public static class SceneObjectsOptimizer
    {
        public static void RemoveDuplicatedDecoders(this IEnumerable<SceneObject> objects)
        {
            var decoders = new Dictionary<string, IVideoDecoder>();
            foreach (var item in objects)
            {
                var allVideos = item.FindByType<VideoSpriteSceneObject>();
                foreach (var spriteSceneObject in allVideos)
                {
                    IVideoDecoder decoder;
                    if (!decoders.TryGetValue(spriteSceneObject.VideoName, out decoder))
                    {
                        decoders.Add(spriteSceneObject.VideoName, spriteSceneObject.FrameSource.Decoder);
                    }
                    else if (spriteSceneObject.FrameSource.Decoder != decoder)
                    {
                        // The sprite's own decoder is disposed before it is replaced, so only the
                        // first sprite's decoder stays alive for that video name.
                        spriteSceneObject.FrameSource.Decoder.DisposeIfNotNull();
                        spriteSceneObject.FrameSource.Decoder = decoder;
                    }
                }                
            }
        }
    }
}
