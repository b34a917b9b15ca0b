/*
 * Table-driven checks of VersionStringParser.ExtendedParse, which joins a version text and a
 * revision into a System.Version and returns the leftover text as an appendix. They also cover
 * NuGetVersionParser.Parse, which reads NuGet range notation into minimum and maximum bounds with
 * inclusion flags and throws FormatException on malformed input.
 */
using System;
using TorteRen.Core.Version;
using Xunit;

namespace TorteRen.Core.Tests
{
    public sealed class VersionParserTests
    {
        [Theory]
        [InlineData("5", "4", "5.4", "")]
        [InlineData("V8.6.3 B12", "", "8.6.3", "B12")]
        [InlineData("8.6.3", "12", "8.6.3.12", "")]
        [InlineData("1.2.3.4", "5", "1.2.3.4", "5")]
        [InlineData("2.1_HF1", "beta", "2.1", "_HF1 beta")]
        public void ExtendedParseJoinsVersionAndRevision(string version, string revision, string expected, string expectedAppendix)
        {
            Assert.Equal(System.Version.Parse(expected), VersionStringParser.ExtendedParse(version, revision, out var appendix));
            Assert.Equal(expectedAppendix, appendix);
        }

        [Fact]
        public void ExtendedParseGivesNullForTextWithoutNumber()
        {
            Assert.Null(VersionStringParser.ExtendedParse("unknown", "", out var appendix));
            Assert.Equal("unknown", appendix);
        }

        /// <summary>
        /// A wildcard such as "5.4.*" covers [5.4, 5.5); "(,3)" has no minimum and its bound is
        /// given as "3.0"; a bare "1.0" is an inclusive minimum with no maximum, as in NuGet.
        /// </summary>
        [Theory]
        [InlineData("5.4.*", "5.4", true, "5.5", false)]
        [InlineData("5.*", "5.0", true, "6.0", false)]
        [InlineData("[1.0,2.0)", "1.0", true, "2.0", false)]
        [InlineData("(1.0,2.0]", "1.0", false, "2.0", true)]
        [InlineData("[1.5]", "1.5", true, "1.5", true)]
        [InlineData("(,3)", null, false, "3.0", false)]
        [InlineData("1.0", "1.0", true, null, false)]
        public void NuGetRangesGiveTheirBounds(string range, string minimum, bool minimumIncluded, string maximum, bool maximumIncluded)
        {
            var parsed = NuGetVersionParser.Parse(range);

            Assert.Equal(minimum, parsed.MinimumVersion);
            Assert.Equal(minimumIncluded, parsed.MinimumIncluded);
            Assert.Equal(maximum, parsed.MaximumVersion);
            Assert.Equal(maximumIncluded, parsed.MaximumIncluded);
        }

        /// <summary>
        /// Covered cases: empty text, an unclosed bracket, a single version in parentheses where an
        /// exact match needs square brackets, and non-numeric bounds.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("[1.0,2.0")]
        [InlineData("(1.0)")]
        [InlineData("[a,b]")]
        public void MalformedRangesAreRejected(string range)
        {
            Assert.Throws<FormatException>(() => NuGetVersionParser.Parse(range));
        }
    }
}
