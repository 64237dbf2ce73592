/*
 * Checks the XML that Add_Window_Contact_Normal_Mode produces by loading it into an XmlDocument
 * and querying it with XPath. The tests cover field values, escaping, photo handling, dates,
 * gender words and the shared helpers. The helper tests call both contact classes to confirm they
 * give equal results.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Xunit;

namespace Vcard.Tests
{
    public class NormalModeTests
    {
        public NormalModeTests()
        {
            // Get_Date parses with the current culture; the tests fix it so no machine's culture counts.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// LoadXml throws on text that is not well-formed, so every test that loads output also
        /// checks that the escaping produced valid XML.
        /// </summary>
        static XmlDocument Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>
        /// XPath can match names in a default namespace only through a prefix, so "c" is bound to
        /// the contact namespace. The method returns null when nothing matches, which the
        /// Assert.Null checks rely on.
        /// </summary>
        static XmlNode Node(XmlDocument doc, string xpath)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("c", "http://schemas.microsoft.com/Contact");
            return doc.SelectSingleNode(xpath, ns);
        }

        [Fact]
        public void Full_row_gives_a_contact_document()
        {
            string xml = Row.Xml(false, Row.Full(), false, "").ToString();
            XmlDocument doc = Load(xml);

            // "Smithson" has eight characters, so four are kept and the next four become DEMO.
            Assert.Equal("Ann SmitDEMO", Node(doc, "//c:Name/c:FormattedName").InnerText);
            Assert.Equal("SmitDEMO", Node(doc, "//c:Name/c:FamilyName").InnerText);
            // Checks the raw text for the escaped ampersand, and the next line checks that it
            // parses back to "A&B".
            Assert.Contains("<c:Company>A&amp;B</c:Company>", xml);
            Assert.Equal("A&B", Node(doc, "//c:Position/c:Company").InnerText);
            Assert.Equal("ann@DEMO", Node(doc, "//c:EmailAddress/c:Address").InnerText);
            Assert.Equal("SpriDEMO ld", Node(doc, "//c:PhysicalAddress/c:Locality").InnerText);
            // Selects the phone by its Voice label. The Full row fills two voice numbers, and both
            // give "555-DEMO".
            Assert.Equal("555-DEMO", Node(doc, "//c:PhoneNumber[c:LabelCollection/c:Label='Voice']/c:Number").InnerText);
            // With the flag false, the date-only cell becomes midnight in this form, with a
            // trailing Z.
            Assert.Equal("1985-03-07T00:00:00Z", Node(doc, "//c:Date[c:LabelCollection/c:Label='wab:Birthday']/c:Value").InnerText);
            Assert.Equal("Female", Node(doc, "/c:contact/c:Gender").InnerText);
        }

        [Fact]
        public void Photo_is_embedded_linked_or_left_out()
        {
            // The '&' in the file name means the linked path must be escaped too, or the load at
            // the linked call fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "&.jpg");
            byte[] bytes = { 0xFF, 0xD8, 0x00, 0x3C, 0x26, 0xFF, 0xD9 };
            File.WriteAllBytes(path, bytes);
            try
            {
                XmlDocument embedded = Load(Row.Xml(false, Row.Full(), false, path).ToString());
                // The embedded value is Base64 and must decode back to exactly the bytes written.
                Assert.Equal(bytes, Convert.FromBase64String(Node(embedded, "//c:Photo/c:Value").InnerText));

                XmlDocument linked = Load(Row.Xml(false, Row.Full(), true, path).ToString());
                Assert.Equal(path, Node(linked, "//c:Photo/c:Url").InnerText);
            }
            finally
            {
                File.Delete(path);
            }

            // The file is already deleted here, so the test expects no PhotoCollection element at
            // all, not an empty one.
            XmlDocument missing = Load(Row.Xml(false, Row.Full(), false, path).ToString());
            Assert.Null(Node(missing, "//c:PhotoCollection"));
        }

        [Fact]
        public void Date_that_does_not_parse_leaves_no_date_collection()
        {
            string[] cells = Row.Full();
            // The Anniversary cell is empty in Full, so once the birthday cell fails to parse, no
            // date is left to collect.
            cells[Row.BDay] = "1985-03-07";
            XmlDocument doc = Load(Row.Xml(false, cells, false, "").ToString());
            Assert.Null(Node(doc, "//c:DateCollection"));
        }

        [Fact]
        public void Markup_characters_are_escaped_after_the_watermark()
        {
            // Were escaping done first, the watermark would cut "&amp;" in half.
            string[] cells = Row.Full();
            cells[Row.Note] = "a<b&defghijklm";
            XmlDocument doc = Load(Row.Xml(false, cells, false, "").ToString());
            // Trace: "a<b&" is kept, "defg" becomes DEMO, "h" becomes a space, "ijk" is kept, and
            // the remaining "lm" becomes DEMO.
            Assert.Equal("a<b&DEMO ijkDEMO", Node(doc, "/c:contact/c:Notes").InnerText);
        }

        [Theory]
        [InlineData("abcd", "abcd")]
        [InlineData("abcdefghij", "abcdDEMO j")]
        [InlineData("abcdefghijklmnop", "abcdDEMO jklDEMO")]
        public void Watermark_replaces_characters_after_every_four_kept(string cell, string marked)
        {
            // Both classes must produce the same watermark for each case.
            Assert.Equal(marked, Add_Window_Contact_Normal_Mode.DEMO_VALIDATION(cell));
            Assert.Equal(marked, Add_Windows_Contact.DEMO_VALIDATION(cell));
        }

        [Fact]
        public void Control_characters_are_stripped_and_characters_beyond_the_basic_plane_kept()
        {
            string cell = "a\u0001\tb\U0001F600c";
            Assert.Equal("a\tb\U0001F600c", Add_Window_Contact_Normal_Mode.stripNonValidXMLCharacters(cell));
            Assert.Equal("a\tb\U0001F600c", Add_Windows_Contact.stripNonValidXMLCharacters(cell));
        }

        [Theory]
        [InlineData("gentleman", "Male")]
        [InlineData("Lady", "Female")]
        [InlineData(" M", "Unspecified")]
        public void Gender_words_map_to_three_values(string cell, string gender)
        {
            // The leading space in " M" makes that cell map to Unspecified.
            Assert.Equal(gender, Add_Window_Contact_Normal_Mode.Get_Gender(cell));
        }

        [Theory]
        [InlineData(true, "3/7/1985 01:30:00 PM", "1985-03-07T13:30:00Z")]
        [InlineData(false, "3/7/1985", "1985-03-07T00:00:00Z")]
        [InlineData(true, "3/7/1985", " ")]
        [InlineData(false, "3/7/1985 01:30:00 PM", " ")]
        public void Date_format_follows_the_mode(bool Run_with_DLL_OfficeNotInstaled, string cell, string date)
        {
            // The flag chooses which format must parse: true needs a time of day, false needs a
            // date only. A cell in the other format gives a single space.
            Assert.Equal(date, Add_Window_Contact_Normal_Mode.Get_Date(Run_with_DLL_OfficeNotInstaled, cell));
        }
    }
}
