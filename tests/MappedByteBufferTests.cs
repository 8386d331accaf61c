/*
 * Runs each job of MappedByteBuffer as a caller would.
 */
using System;
using System.IO;
using System.IO.Compression;
using NIO;
using Xunit;

/// <summary>
/// Exercises MappedByteBuffer the way a caller would, checking the bytes and position of
/// BaseStream, the MemoryStream its ByteBuffer base holds, after each call. Each test builds its
/// own buffers, so no state is shared between tests.
/// </summary>
public class MappedByteBufferTests
{
    [Fact]
    public void LoadFileCopiesTheWholeFileAndRewinds()
    {
        var file = new FileInfo(Path.GetTempFileName());
        // GetTempFileName creates an empty file, so the first load is expected to yield zero
        // bytes.
        Assert.Equal(0, new MappedByteBuffer().Load(file).BaseStream.Length);

        File.WriteAllBytes(file.FullName, new byte[] { 1, 2, 3 });
        var buffer = new MappedByteBuffer().Load(file);
        Assert.Equal(0, buffer.BaseStream.Position);
        Assert.Equal(new byte[] { 1, 2, 3 }, buffer.BaseStream.ToArray());

        file.Delete();
        // Once the file is deleted, loading the same FileInfo is expected to throw
        // FileNotFoundException rather than give an empty buffer.
        Assert.Throws<FileNotFoundException>(() => new MappedByteBuffer().Load(file));
    }

    [Fact]
    public void LoadStreamCopiesTheWholeSourceWhateverItsPosition()
    {
        var source = new MemoryStream(new byte[] { 4, 5, 6 });
        // Reading from position 2 would copy only byte 6, so expecting 4, 5, 6 shows the load
        // reads the source from its start.
        source.Position = 2;
        Assert.Equal(new byte[] { 4, 5, 6 }, new MappedByteBuffer().Load(source).BaseStream.ToArray());

        // GZipStream cannot seek, and the load is expected to reject it with
        // NotSupportedException.
        var unseekable = new GZipStream(source, CompressionMode.Decompress);
        Assert.Throws<NotSupportedException>(() => new MappedByteBuffer().Load(unseekable));
    }

    [Fact]
    public void LoadArrayCopiesItAndRewinds()
    {
        var buffer = new MappedByteBuffer().Load(new byte[] { 7, 8 });
        Assert.Equal(0, buffer.BaseStream.Position);
        Assert.Equal(new byte[] { 7, 8 }, buffer.BaseStream.ToArray());
    }

    [Fact]
    public void ReloadAfterALongerLoadAndAPartReadLeavesExactlyTheNewBytes()
    {
        var buffer = new MappedByteBuffer().Load(new byte[] { 1, 2, 3, 4 });
        // Writing 9, 9 at position 2 would leave 1, 2, 9, 9, so this checks that Reload replaces
        // all the old contents instead.
        buffer.BaseStream.Position = 2;
        Assert.Equal(new byte[] { 9, 9 }, buffer.Reload(new byte[] { 9, 9 }).BaseStream.ToArray());
    }

    [Fact]
    public void ForceReturnsTheSameBufferStillUsable()
    {
        var buffer = new MappedByteBuffer();
        Assert.Same(buffer, buffer.Force());
        Assert.Equal(new byte[] { 5 }, buffer.Load(new byte[] { 5 }).BaseStream.ToArray());
    }

    [Fact]
    public void IsLoadedTurnsTrueOnLoadAndStaysSoAfterForce()
    {
        var buffer = new MappedByteBuffer();
        Assert.False(buffer.IsLoaded);
        buffer.Reload(new byte[] { 1 });
        Assert.True(buffer.IsLoaded);
        buffer.Force();
        Assert.True(buffer.IsLoaded);
    }

    [Fact]
    public void EachWayOfMakingABufferLoadsAndAFixedWindowCannotGrow()
    {
        Assert.Equal(new byte[] { 1, 2 }, new MappedByteBuffer(16).Load(new byte[] { 1, 2 }).BaseStream.ToArray());

        // A MemoryStream over part of an array cannot grow, so four bytes fit this window and a
        // fifth throws.
        var window = new MappedByteBuffer(8, 2, 4);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, window.Load(new byte[] { 1, 2, 3, 4 }).BaseStream.ToArray());
        Assert.Throws<NotSupportedException>(() => new MappedByteBuffer(8, 2, 4).Load(new byte[5]));
    }
}
