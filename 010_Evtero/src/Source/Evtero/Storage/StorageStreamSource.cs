/*
 * Read-only Stream over an entry opened by name from an IFileStorage. Reads, seeks, Position and
 * Length pass straight to the inner stream, and every write path throws NotSupportedException. The
 * wrapper owns both the inner stream and the storage passed in, and disposes both together.
 */
using System;
using System.IO;

namespace Evtero.Storage
{
    public class StorageStreamSource : Stream
    {
        private readonly IFileStorage _storage;
        private readonly Stream _stream;

        public StorageStreamSource(IFileStorage storage, string name)
        {
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
            Name = name;
            // A null result becomes FileNotFoundException, so any constructed instance has a
            // non-null _stream and the members below need no null checks.
            _stream = storage.OpenStream(name);
            if (_stream == null)
            {
                throw new FileNotFoundException($"'{name}' is not in the storage", name);
            }
        }

        public string Name { get; }

        public override bool CanRead => _stream.CanRead;

        public override bool CanSeek => _stream.CanSeek;

        /// <summary>
        /// Reports false whatever the inner stream allows, which matches Write and SetLength
        /// throwing.
        /// </summary>
        public override bool CanWrite => false;

        public override long Length => _stream.Length;

        public override long Position
        {
            get { return _stream.Position; }
            set { _stream.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        /// <summary>
        /// Left empty because this wrapper never writes anything that would need flushing.
        /// </summary>
        public override void Flush()
        {
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException("A storage stream source is read only");
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException("A storage stream source is read only");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stream.Dispose();
                // Disposing this wrapper also disposes the storage, so the caller must not use
                // that storage afterwards.
                _storage.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
