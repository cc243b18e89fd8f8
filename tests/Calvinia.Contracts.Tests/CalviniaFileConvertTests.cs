/*
 * Tests pin down the XML format of CalviniaFileConvert: records become Item elements under Root
 * with Name, Length, Offset and Data children, and Data bytes appear as one character per byte.
 * They also cover null or empty input, null Data, entity text in Name and an Item missing a child.
 */
using System;
using System.Collections.Generic;
using Calvinia.Contracts.DataProvider;
using Xunit;

namespace Calvinia.Contracts.Tests
{
    public class CalviniaFileConvertTests
    {
        [Fact]
        public void ToXml_WritesOneItemPerRecord()
        {
            List<CalviniaFileInfo> list = new List<CalviniaFileInfo>();
            // Bytes 0x68 and 0xE9 are expected as the characters h and é.
            list.Add(new CalviniaFileInfo { Name = "a.txt", Length = 2, Offset = 0, Data = new byte[] { 0x68, 0xE9 } });
            // Data is left null, so the record should serialize as an empty Data element.
            list.Add(new CalviniaFileInfo { Name = "b", Length = 5, Offset = 3 });
            Assert.Equal(
                "<Root><Item><Name>a.txt</Name><Length>2</Length><Offset>0</Offset><Data>h\u00E9</Data></Item>"
                + "<Item><Name>b</Name><Length>5</Length><Offset>3</Offset><Data /></Item></Root>",
                CalviniaFileConvert.ToXml(list));
        }

        [Fact]
        public void ToList_ReadsEachItem()
        {
            List<CalviniaFileInfo> list = CalviniaFileConvert.ToList(
                "<Root><Item><Name>a.txt</Name><Length>2</Length><Offset>7</Offset><Data>h\u00E9</Data></Item>"
                + "<Item><Name>b</Name><Length>5</Length><Offset>3</Offset><Data /></Item></Root>");
            Assert.Equal(2, list.Count);
            Assert.Equal("a.txt", list[0].Name);
            Assert.Equal(2, list[0].Length);
            Assert.Equal(7, list[0].Offset);
            Assert.Equal(new byte[] { 0x68, 0xE9 }, list[0].Data);
            Assert.Equal("b", list[1].Name);
            // An empty Data element reads back as null, not an empty array.
            Assert.Null(list[1].Data);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void ToList_NullOrEmptyGivesEmptyList(string xml)
        {
            Assert.Empty(CalviniaFileConvert.ToList(xml));
        }

        [Fact]
        public void ToList_TurnsLiteralEntitiesInNameBack()
        {
            // XML parsing leaves the literal text a&lt;b&gt;c, which ToList is expected to decode
            // once more.
            List<CalviniaFileInfo> list = CalviniaFileConvert.ToList(
                "<Root><Item><Name>a&amp;lt;b&amp;gt;c</Name><Length>0</Length><Offset>0</Offset><Data /></Item></Root>");
            Assert.Equal("a<b>c", list[0].Name);
        }

        [Fact]
        public void ToList_ItemLackingAChildThrows()
        {
            // With no Data child, a NullReferenceException is expected rather than a null Data.
            Assert.Throws<NullReferenceException>(() => CalviniaFileConvert.ToList(
                "<Root><Item><Name>a</Name><Length>0</Length><Offset>0</Offset></Item></Root>"));
        }
    }
}
