/*
 * Loads the file named on the command line into a MappedByteBuffer and prints IsLoaded and the
 * bytes that its BaseStream then holds.
 */
#:project ../src/NIO.csproj
using System;
using System.IO;
using NIO;

var buffer = new MappedByteBuffer();
buffer.Load(new FileInfo(args[0]));
Console.WriteLine("IsLoaded: " + buffer.IsLoaded);
Console.WriteLine(BitConverter.ToString(buffer.BaseStream.ToArray()));
