using System.IO;

namespace torneTec.SystemDesk.Components.AutosarSerializer.Internal
{
    /// <summary>
    /// Compares two files byte by byte.
    /// </summary>
    internal static class BinaryComparison
    {
        private const int BufferSize = 64 * 1024;

        /// <summary>
        /// Returns true when both files exist and have the same length and the same bytes. A
        /// missing file is never identical to anything, not even to another missing file.
        /// </summary>
        /// <param name="path1">The path of the first file.</param>
        /// <param name="path2">The path of the second file.</param>
        public static bool AreIdentical(string path1, string path2)
        {
            var file1 = new FileInfo(path1);
            var file2 = new FileInfo(path2);
            if (!file1.Exists || !file2.Exists)
            {
                return false;
            }

            if (file1.Length != file2.Length)
            {
                return false;
            }

            using (var stream1 = new FileStream(file1.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var stream2 = new FileStream(file2.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var buffer1 = new byte[BufferSize];
                var buffer2 = new byte[BufferSize];
                while (true)
                {
                    int read1 = ReadBlock(stream1, buffer1);
                    int read2 = ReadBlock(stream2, buffer2);
                    if (read1 != read2)
                    {
                        return false;
                    }

                    if (read1 == 0)
                    {
                        return true;
                    }

                    for (int i = 0; i < read1; i++)
                    {
                        if (buffer1[i] != buffer2[i])
                        {
                            return false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the buffer as far as the stream allows; returns the number of bytes read, which is
        /// less than the buffer's length only at the end of the stream.
        /// </summary>
        private static int ReadBlock(Stream stream, byte[] buffer)
        {
            int total = 0;
            while (total < buffer.Length)
            {
                int read = stream.Read(buffer, total, buffer.Length - total);
                if (read == 0)
                {
                    break;
                }

                total += read;
            }

            return total;
        }
    }
}
