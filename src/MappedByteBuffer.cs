/*
 * Copies bytes from a file, a stream or an array into the inherited BaseStream, rewinds BaseStream
 * to its start after each copy, and marks the buffer as loaded; Reload also resizes BaseStream to
 * the new array's length first.
 */
using System.IO;

namespace NIO
{
    public class MappedByteBuffer : ByteBuffer
    {
        /// <summary>
        /// Every Load and Reload sets this, and nothing here ever clears it.
        /// </summary>
        private bool _loaded;

        public MappedByteBuffer()
        {
        }
        public MappedByteBuffer(int size) : base(size)
        {
        }
        public MappedByteBuffer(int capacity, int position, int length) : base(new byte[capacity], position, length)
        {
        }
        public override ByteBuffer Force()
        {
            BaseStream.Flush();
            return this;
        }

        public bool IsLoaded
        {
            get { return _loaded; }
        }

        public override ByteBuffer Load(FileInfo file)
        {
            // The whole file is read into one array sized from its length, so a 10-byte file gives
            // a 10-byte copy.
            using (var stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var bytes = new byte[stream.Length];

                stream.ReadExactly(bytes, 0, bytes.Length);
                BaseStream.Write(bytes, 0, bytes.Length);

                BaseStream.Seek(0, SeekOrigin.Begin);
            }

            _loaded = true;

            return this;
        }

        public override ByteBuffer Load(Stream stream)
        {
            // Rewinding first copies the entire source whatever its prior position was, so the
            // source must support seeking and Length.
            stream.Seek(0, SeekOrigin.Begin);

            var bytes = new byte[stream.Length];

            stream.ReadExactly(bytes, 0, bytes.Length);
            BaseStream.Write(bytes, 0, bytes.Length);
            BaseStream.Seek(0, SeekOrigin.Begin);

            _loaded = true;

            return this;
        }

        public override ByteBuffer Load(byte[] buffer)
        {
            BaseStream.Write(buffer, 0, buffer.Length);
            BaseStream.Seek(0, SeekOrigin.Begin);

            _loaded = true;

            return this;
        }

        public override ByteBuffer Reload(byte[] buffer)
        {
            // Setting the length to the array's size drops any old bytes past that size before the
            // write.
            BaseStream.SetLength(buffer.Length);
            BaseStream.Seek(0, SeekOrigin.Begin);
            BaseStream.Write(buffer, 0, buffer.Length);
            BaseStream.Seek(0, SeekOrigin.Begin);

            _loaded = true;

            return this;
        }
    }
}
