/*
 * IsSuccess depends only on VideoPlayer, so Exception may still hold an earlier adaptive failure.
 */
using System;
using BRITEVEX.VideoPlayer.View;

namespace BRITEVEX.VideoPlayer.Factory
{
    public class VideoPlayerFactoryResult
    {
        public IVideoPlayer VideoPlayer { get; internal set; }
        public Exception Exception { get; internal set; }

        public bool IsSuccess => VideoPlayer != null;
    }
}
