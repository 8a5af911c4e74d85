/*
 * Checks that OggVorbisDecoder rejects a stream that is not Ogg Vorbis, throwing
 * InvalidDataException with a "not Ogg Vorbis" message.
 */
using System.IO;
using System.Text;
using Evtero.Audio.Ogg;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    // Needs Debian's libvorbisfile3 (installed by .ci/run).
    public class OggVorbisDecoderTests
    {
        [Fact]
        public void A_stream_that_is_not_ogg_vorbis_is_refused()
        {
            // The bytes begin like a RIFF WAVE header, followed by zero padding.
            var wave = new MemoryStream(Encoding.ASCII.GetBytes("RIFF\u0024\0\0\0WAVEfmt " + new string('\0', 64)));

            var error = Assert.Throws<InvalidDataException>(() => new OggVorbisDecoder(wave));

            Assert.Contains("not Ogg Vorbis", error.Message);
        }
    }
}
