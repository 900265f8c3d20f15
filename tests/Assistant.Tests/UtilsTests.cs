/*
 * Checks that XML text comes back re-indented with an XML declaration and two-space nesting, that
 * the timestamp helper returns epoch milliseconds, and that unbalanced XML raises XmlException.
 */
using System;
using System.Xml;
using Assistant.Utils;
using Xunit;

namespace Assistant.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void FormatsXmlAndTakesTimeStamp()
        {
            var xml = XMLFormater.FormatXML("<a><b>1</b></a>");
            // Line endings are normalized so the check holds whichever newline the formatter
            // emits.
            Assert.Equal("<?xml version=\"1.0\"?>\n<a>\n  <b>1</b>\n</a>", xml.Replace("\r\n", "\n"));

            var before = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
            var stamp = SystemIdentity.GetTimeStamp();
            Assert.InRange(stamp, before, before + 1000);
        }

        [Fact]
        public void MalformedXmlThrows()
        {
            Assert.Throws<XmlException>(() => XMLFormater.FormatXML("<a><b></a>"));
        }
    }
}
