/*
 * Checks the sequence extensions: ordering by a property named in a string, with an optional
 * descending flag, and conversion to an ObservableCollection.
 */
#region using

using Xunit;
using Zalrilia.PC.Common.Extensions;

#endregion using

namespace Zalrilia.PC.Common.Tests
{
    public class EnumerableExtensionsTests
    {
        [Fact]
        public void OrderByPropertyName()
        {
            string[] words = { "ccc", "a", "bb" };
            Assert.Equal(new[] { "a", "bb", "ccc" }, words.OrderBy("Length"));
            Assert.Equal(new[] { "ccc", "bb", "a" }, words.OrderBy("Length", "DESC"));
            // An unknown property name leaves the sequence in its original order instead of
            // throwing.
            Assert.Equal(words, words.OrderBy("Missing"));
        }

        [Fact]
        public void ToObservableCollection()
        {
            Assert.Equal(new[] { 1, 2 }, new[] { 1, 2 }.ToObservableCollection());
            // A null source yields null rather than an empty collection.
            Assert.Null(((int[])null).ToObservableCollection());
        }
    }
}
