/*
 * Wraps GZip compression and decompression for files, streams and byte arrays. The file and
 * byte-array overloads check their arguments, open FileStream or MemoryStream objects, and then
 * call the stream overloads. Those stream overloads copy data in fixed-size chunks through a
 * GZipStream. Closing the GZipStream also closes the zipped stream it wraps, in both directions.
 * Callers therefore read in-memory results with MemoryStream.ToArray, which still works after the
 * stream is closed.
 */
#region using

using System;
using System.IO;
using System.IO.Compression;

#endregion using

namespace Zalrilia.PC.Common.Bosn
{
    /// <summary>
    /// 静态类 文件流压缩、解压缩
    /// </summary>
    public static class ZipHelper
    {
        /// <summary>
        /// Chunk size for the copy loops. It only changes how many Read and Write calls are made,
        /// never the bytes produced.
        /// </summary>
        private const int BufferLength = 1024;

        /// <summary>
        /// 压缩 sourceFile指定文件 为 zippedFile
        /// </summary>
        /// <param name="sourceFile">需要压缩的文件</param>
        /// <param name="zippedFile">压缩的目标文件</param>
        public static void Compress(string sourceFile, string zippedFile)
        {
            if (string.IsNullOrEmpty(sourceFile))
            {
                throw new ArgumentNullException("sourceFile");
            }
            if (string.IsNullOrEmpty(zippedFile))
            {
                throw new ArgumentNullException("zippedFile");
            }
            // The source must already exist. FileMode.Create makes the zipped file new or
            // truncates it, so an existing file at that path is overwritten.
            if (File.Exists(sourceFile) == true)
            {
                FileStream sourceFileStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                FileStream zippedFileStream = new FileStream(zippedFile, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                // The stream overload closes zippedFileStream through its GZipStream, so calling
                // Close on it again afterwards does nothing more.
                Compress(sourceFileStream, zippedFileStream);
                sourceFileStream.Close();
                zippedFileStream.Close();
            }
            else
            {
                throw new FileNotFoundException("需要压缩的文件不存在.", "sourceFile");
            }
        }


        /// <summary>
        /// 压缩 source 为 zipped
        /// </summary>
        /// <param name="source">需要压缩的流</param>
        /// <param name="zipped">压缩的目标流</param>
        public static void Compress(Stream source, Stream zipped)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (zipped == null)
            {
                throw new ArgumentNullException("zipped");
            }
            if (source.CanRead == false)
            {
                throw new ArgumentException("无法读取需要压缩的流.", "source");
            }
            if (zipped.CanWrite == false)
            {
                throw new ArgumentException("无法写入压缩的流.", "zipped");
            }

            // Without leaveOpen, the GZipStream owns zipped: closing it writes the GZip trailer
            // and closes zipped too. After this call, zipped's content can only be reached through
            // something like MemoryStream.ToArray.
            GZipStream gZipStream = new GZipStream(zipped, CompressionMode.Compress);
            byte[] buffer = new byte[BufferLength];
            //实际读取的长度
            int realLength = source.Read(buffer, 0, BufferLength);
            // A Read result of 0 marks the end of source, and short reads are simply written
            // shorter. For example, a 2500-byte source goes through as 1024, 1024 and 452 bytes.
            while (realLength != 0)
            {
                gZipStream.Write(buffer, 0, realLength);
                realLength = source.Read(buffer, 0, BufferLength);
            }
            // Must run before the compressed data is used, because the final deflate block and the
            // GZip trailer are only flushed here.
            gZipStream.Close();
        }


        /// <summary>
        /// 压缩 source
        /// </summary>
        /// <param name="source">需要压缩的字节数组</param>
        /// <returns>压缩后的字节数组</returns>
        public static byte[] Compress(byte[] source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // An empty array is rejected here, even though the stream overload accepts an empty
            // source.
            if (source.Length == 0)
            {
                throw new ArgumentException("需要压缩的字节数组长度不正确.", "source");
            }
            MemoryStream sourceMemoryStream = new MemoryStream(source);
            MemoryStream zippedMemoryStream = new MemoryStream();
            ZipHelper.Compress(sourceMemoryStream, zippedMemoryStream);
            sourceMemoryStream.Close();
            // ToArray is called after Compress has already closed zippedMemoryStream. MemoryStream
            // keeps its buffer after closing, so all compressed bytes are still returned.
            byte[] buffer = zippedMemoryStream.ToArray();
            zippedMemoryStream.Close();
            return buffer;
        }

        /// <summary>
        /// 解压缩 zippedFile 指定待解压的文件 为 targetFile
        /// </summary>
        /// <param name="zippedFile">待解压的文件</param>
        /// <param name="targetFile">解压后输出的目标文件</param>
        public static void Decompress(string zippedFile, string targetFile)
        {
            if (string.IsNullOrEmpty(targetFile))
            {
                throw new ArgumentNullException("targetFile");
            }
            if (string.IsNullOrEmpty(zippedFile))
            {
                throw new ArgumentNullException("zippedFile");
            }
            // A missing input throws before targetFile is touched. Otherwise targetFile is created
            // or truncated first, so corrupt GZip input leaves an empty or partial target.
            if (File.Exists(zippedFile) == true)
            {
                FileStream targetFileStream = new FileStream(targetFile, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                FileStream zippedFileStream = new FileStream(zippedFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The finally block releases both file handles even when decompression throws.
                try
                {
                    Decompress(zippedFileStream, targetFileStream);
                }
                finally
                {
                    targetFileStream.Close();
                    zippedFileStream.Close();
                }
            }
            else
            {
                throw new FileNotFoundException("需要压缩的文件不存在.", "sourceFile");
            }
        }

        /// <summary>
        /// 解压缩 zipped 为 target
        /// </summary>
        /// <param name="zipped">待解压的流</param>
        /// <param name="target">解压后输出的目标流</param>
        public static void Decompress(Stream zipped, Stream target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (zipped == null)
            {
                throw new ArgumentNullException("zipped");
            }
            if (zipped.CanRead == false)
            {
                throw new ArgumentException("无法读取压缩的流.", "zipped");
            }
            if (target.CanWrite == false)
            {
                throw new ArgumentException("无法写入解压的流.", "target");
            }

            // Reading data that is not valid GZip throws InvalidDataException from Read. Closing
            // gZipStream at the end also closes zipped.
            GZipStream gZipStream = new GZipStream(zipped, CompressionMode.Decompress);
            byte[] buffer = new byte[BufferLength];
            //实际读取长度
            int realLength = gZipStream.Read(buffer, 0, BufferLength);
            // Loops until the GZipStream reports end of data; chunks before the end may be shorter
            // than BufferLength.
            while (realLength != 0)
            {
                target.Write(buffer, 0, realLength);
                realLength = gZipStream.Read(buffer, 0, BufferLength);
            }
            // Rewinds target so the caller can read the output at once. Target must be seekable,
            // otherwise setting Position throws NotSupportedException.
            target.Position = 0;
            gZipStream.Close();
        }

        /// <summary>
        ///解压缩 zipped
        /// </summary>
        /// <param name="zipped">待解压的字节数组</param>
        /// <returns>解压后的字节数组</returns>
        public static byte[] Decompress(byte[] zipped)
        {
            if (zipped == null)
            {
                throw new ArgumentNullException("zipped");
            }
            // Empty input is refused before any stream is built. A non-empty array that is not
            // GZip data fails inside the stream overload with the GZipStream exception.
            if (zipped.Length == 0)
            {
                throw new ArgumentException("压缩的字节数组长度不正确.", "zipped");
            }
            MemoryStream targetMemoryStream = new MemoryStream();
            MemoryStream zippedMemoryStream = new MemoryStream(zipped);
            Decompress(zippedMemoryStream, targetMemoryStream);
            zippedMemoryStream.Close();
            targetMemoryStream.Position = 0;
            byte[] buffer = targetMemoryStream.ToArray();
            targetMemoryStream.Close();
            return buffer;
        }
    }
}
