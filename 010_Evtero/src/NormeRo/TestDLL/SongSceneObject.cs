/*
 * Plays a song by streaming it: CreatePlayer opens the named content as a stream, decodes it as
 * Ogg Vorbis and passes the decoder to a StreamingPlayer. The opened stream is kept in _stream.
 */
using Evtero.AudioPlayers;
using Evtero.Content;
using System.IO;
using Evtero.Audio.Ogg;

namespace Evtero.Scene
{
    public class SongSceneObject : BaseSoundSceneObject
    {
        Stream _stream;

        public SongSceneObject(Game game, IContentManager contentManager, ComponentLifeMode mode)
            : base(game, contentManager, mode)
        {
        }

        public new StreamingPlayer StreamingPlayer
        {
            // Null whenever Player is null or is not a StreamingPlayer.
            get { return Player as StreamingPlayer; }
        }

        protected override AbstractPlayer CreatePlayer(string soundName)
        {
            _stream = ContentManager.OpenStream(soundName);
            // When the stream cannot be opened, no player is created and null is returned.
            if (_stream != null)
            {
                Audio.IAudioDecoder decoder = new OggVorbisDecoder(_stream);
                return new StreamingPlayer(Game.Platform, decoder, 3);
            }
            return null;
        }
    }
}
