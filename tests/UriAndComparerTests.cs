/*
 * Unit tests for two library types. SdxUriBuilder must raise URIChanged only when a part really
 * changes, treat differently written schemes as the same, reject an invalid scheme, escape the
 * path, and keep path and query apart when it is given a whole Uri. StringLogicalComparer must
 * order runs of digits by numeric value and letters without regard to case, and put null first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obrabex.Sdx.Controls;
using Obrabex.Sdx.ControlsLibrary;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class SdxUriBuilderTests
    {
        [Fact]
        public void BuildsUriAndRaisesChangedOnlyOnRealChange()
        {
            var builder = new SdxUriBuilder();
            int changes = 0;
            builder.URIChanged += (s, e) => changes++;
            builder.Schema = "HTTP://";
            builder.Host = "example.com";
            builder.Port = 8080;
            builder.Path = "/a b";
            builder.Query = "x=1";
            Assert.Equal(5, changes);

            // Setting the same values again, with the scheme now written as plain lower-case
            // "http", is expected to raise nothing, so the count stays at 5.
            builder.Schema = "http";
            builder.Host = "example.com";
            builder.Port = 8080;
            builder.Path = "/a b";
            builder.Query = "x=1";
            Assert.Equal(5, changes);
            // The space in the path comes out escaped as %20.
            Assert.Equal("http://example.com:8080/a%20b?x=1", builder.Uri.AbsoluteUri);
        }

        [Fact]
        public void RejectsBadScheme()
        {
            Assert.Throws<ArgumentException>(() => new SdxUriBuilder().Schema = "1bad");
        }

        [Fact]
        public void UriSetterKeepsPathAndQueryApart()
        {
            var builder = new SdxUriBuilder();
            builder.Uri = new Uri("https://host/a?x=1");
            Assert.Equal("/a", builder.Path);
            Assert.Equal("x=1", builder.Query);
            Assert.Equal("https://host/a?x=1", builder.Uri.AbsoluteUri);
            // A path that is already escaped keeps its single %20 and is not escaped a second
            // time.
            Assert.Equal("http://host/a%20b/c?x=1", new SdxUriBuilder(new Uri("http://host/a%20b/c?x=1")).Uri.AbsoluteUri);
        }
    }

    public class StringLogicalComparerTests
    {
        [Fact]
        public void SortsDigitsNumericallyAndLettersCaseInsensitively()
        {
            var items = new List<string> { "file10", "file2", "Banana", "apple", "file1", "_x" };
            items.Sort((a, b) => StringLogicalComparer.Default.Compare(a, b));
            // "apple" before "Banana" shows that case is ignored, and file2 before file10 shows
            // that digit runs compare as numbers.
            Assert.Equal(new[] { "_x", "apple", "Banana", "file1", "file2", "file10" }, items.ToArray());
        }

        [Fact]
        public void LeadingZerosAndPrefixesOrder()
        {
            // When the numbers are equal, the form with more leading zeros sorts first.
            Assert.True(StringLogicalComparer.Compare("a007", "a7") < 0);
            Assert.True(StringLogicalComparer.Compare("ab", "abc") < 0);
            Assert.Equal(0, StringLogicalComparer.Compare("x12", "x12"));
            Assert.True(StringLogicalComparer.Default.Compare(null, "a") < 0);
        }
    }
}
