/*
 * Tests the string extension methods with xUnit, mostly at their edges: counts longer than the
 * text, missing delimiters, empty filters and search text, runs of separators and null input.
 */
using System;
using Realtime.Common.Toolkit;
using Xunit;

namespace Realtime.Common.Toolkit.Tests
{
    public class StringToolsExtensionsTests
    {
        [Fact]
        public void RemoveLast_GetFirst_GetLast_KeepShortText()
        {
            // A count larger than the text returns the whole text rather than throwing.
            Assert.Equal("abcd", "abcdef".RemoveLast(2));
            Assert.Equal("ab", "ab".RemoveLast(3));
            Assert.Equal("ab", "abcdef".GetFirst(2));
            Assert.Equal("ab", "ab".GetFirst(5));
            Assert.Equal("ef", "abcdef".GetLast(2));
            Assert.Equal("ab", "ab".GetLast(5));
        }

        [Fact]
        public void GetStringBetween_FirstToLast_EmptyWhenNotFound()
        {
            // The result runs from the first opening delimiter to the last closing one, so inner
            // pairs stay inside it. A missing delimiter, or nothing between the two, gives empty
            // text.
            Assert.Equal("b]c[d", "a[b]c[d]e".GetStringBetween("[", "]"));
            Assert.Equal("", "a[b".GetStringBetween("[", "]"));
            Assert.Equal("", "ab]".GetStringBetween("[", "]"));
            Assert.Equal("", "a[]".GetStringBetween("[", "]"));
        }

        [Fact]
        public void GetStringBeforeAfter_FirstBefore_LastAfter()
        {
            // Before uses the first delimiter and after uses the last one. With no delimiter, or
            // nothing after the last one, the result is empty.
            Assert.Equal("a", "a.b.c".GetStringBeforeAfter(".", true));
            Assert.Equal("c", "a.b.c".GetStringBeforeAfter(".", false));
            Assert.Equal("", "abc".GetStringBeforeAfter(".", true));
            Assert.Equal("", "abc".GetStringBeforeAfter(".", false));
            Assert.Equal("", "abc.".GetStringBeforeAfter(".", false));
        }

        [Fact]
        public void FilterPass_MatchCaseOrNot_EmptyFilterPasses()
        {
            Assert.True("Hello".FilterPass("ell", true));
            Assert.False("Hello".FilterPass("ELL", true));
            Assert.True("Hello".FilterPass("ELL", false));
            Assert.False("Hello".FilterPass("xyz", false));
            // An empty filter lets any text pass, whatever the case setting.
            Assert.True("Hello".FilterPass("", true));
        }

        [Fact]
        public void WordCount_Contains_ReplaceEx()
        {
            // Two spaces and the trailing punctuation add no extra words, so the count is three.
            Assert.Equal(3, "Hi there.  How?".WordCount());
            Assert.True("Hello".Contains("ELL", StringComparison.OrdinalIgnoreCase));
            Assert.False("Hello".Contains("ELL", StringComparison.Ordinal));
            Assert.Equal("a-b-c", "aXbxc".ReplaceEx("x", "-", StringComparison.OrdinalIgnoreCase));
            // An empty search text leaves the input unchanged, and null input gives null back.
            Assert.Equal("aXbxc", "aXbxc".ReplaceEx("", "-", StringComparison.OrdinalIgnoreCase));
            Assert.Null(((string)null).ReplaceEx("x", "-", StringComparison.Ordinal));
        }
    }
}
