/*
 * The base of every buffer: holds the buffer's bytes in BaseStream, a MemoryStream, closes it, and
 * declares the loads that each kind of buffer implements.
 */
using System.IO;

namespace NIO
{
    public abstract class ByteBuffer
    {
        protected ByteBuffer()
        {
            BaseStream = new MemoryStream();
        }
        protected ByteBuffer(int size)
        {
            BaseStream = new MemoryStream(size);
        }
        protected ByteBuffer(byte[] buffer, int position, int length)
        {
            BaseStream = new MemoryStream(buffer, position, length);
        }

        public MemoryStream BaseStream { get; }

        public void Close()
        {
            BaseStream.Close();
        }

        public abstract ByteBuffer Force();
        public abstract ByteBuffer Load(FileInfo file);
        public abstract ByteBuffer Load(Stream stream);
        public abstract ByteBuffer Load(byte[] buffer);
        public abstract ByteBuffer Reload(byte[] buffer);
    }
}
