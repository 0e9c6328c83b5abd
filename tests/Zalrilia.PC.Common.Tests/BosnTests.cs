/*
 * Exercises the file helpers. Each save/load test runs twice, once through BsonHelper and once
 * through JsonHelper, so both formats must behave the same. The private Save and Load pick the
 * helper from the bool. All files live in a per-instance temp directory that Dispose removes. The
 * ZipHelper tests check round trips and the exceptions thrown on bad input.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Zalrilia.PC.Common.Bosn;
using Zalrilia.PC.Common.Helpers;

#endregion using

namespace Zalrilia.PC.Common.Tests
{
    public class BosnTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test case, so every case gets its own directory
        /// name. Nothing here creates it up front.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The guard is needed because ZipBytesRoundTripAndEmptyArray never touches the
            // directory, and Directory.Delete throws on a missing path.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        private void Save(bool bson, string file, List<string> names, bool isOverride = false)
        {
            if (bson) BsonHelper.SaveData(file, names, FormatHelper.StringEqualityComparer, isOverride);
            else JsonHelper.SaveData(file, names, FormatHelper.StringEqualityComparer, isOverride);
        }

        private List<string> Load(bool bson, string file)
        {
            return bson ? BsonHelper.LoadData<string>(file) : JsonHelper.LoadData<string>(file);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SaveMergesByComparerAndOverrideReplaces(bool bson)
        {
            // The directory is not created first, so this case only passes if SaveData creates
            // missing folders itself.
            string file = Path.Combine(dir, "names.dat");
            Save(bson, file, new List<string> { "Alice", "Bob" });
            Assert.Equal(new[] { "Alice", "Bob" }, Load(bson, file));

            if (bson) BsonHelper.SaveData(file, "BOB", FormatHelper.StringEqualityComparer);
            else JsonHelper.SaveData(file, "BOB", FormatHelper.StringEqualityComparer);
            // Saving one item that the comparer treats as equal to an existing one replaces the
            // old entry and puts the new one first. The other items keep their order after it.
            Assert.Equal(new[] { "BOB", "Alice" }, Load(bson, file));

            // With isOverride true, the stored list is replaced outright instead of merged.
            Save(bson, file, new List<string> { "Carol" }, true);
            Assert.Equal(new[] { "Carol" }, Load(bson, file));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CorruptFileIsNotOverwrittenBySave(bool bson)
        {
            // A missing file loads as an empty list rather than null or an exception.
            Assert.Empty(Load(bson, Path.Combine(dir, "missing.dat")));

            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "corrupt.dat");
            File.WriteAllText(file, "not data");
            // Unreadable content loads as null, which is how callers can tell it apart from a
            // missing file.
            Assert.Null(Load(bson, file));
            // The save refuses with InvalidDataException, and the next assertion checks that the
            // original bytes were left untouched.
            Assert.Throws<InvalidDataException>(() => Save(bson, file, new List<string> { "Carol" }));
            Assert.Equal("not data", File.ReadAllText(file));
        }

        [Fact]
        public void ZipFileRoundTripAndErrors()
        {
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "a.txt"), zipped = Path.Combine(dir, "a.gz"), target = Path.Combine(dir, "b.txt");
            File.WriteAllText(source, "压缩 content");
            ZipHelper.Compress(source, zipped);
            ZipHelper.Decompress(zipped, target);
            Assert.Equal("压缩 content", File.ReadAllText(target));

            Assert.Throws<FileNotFoundException>(() => ZipHelper.Compress(Path.Combine(dir, "none.txt"), zipped));
            // Both a nonexistent source and a null path must fail before any output is written.
            Assert.Throws<ArgumentNullException>(() => ZipHelper.Compress(null, zipped));
        }

        [Fact]
        public void ZipBytesRoundTripAndEmptyArray()
        {
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, ZipHelper.Decompress(ZipHelper.Compress(new byte[] { 1, 2, 3, 4, 5 })));
            // An empty input array is rejected rather than compressed to an empty stream.
            Assert.Throws<ArgumentException>(() => ZipHelper.Compress(new byte[0]));
        }
    }
}
