/*
 * Checks the Contact objects that Add_Windows_Contact builds. The tests cover field values, photo
 * re-encoding, a null cell, blank cells, how the mode flag chooses the date format, and photo
 * links by relative or absolute path. Rows come from Row, with single cells overwritten per test.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Communications.Contacts;
using Xunit;

namespace Vcard.Tests
{
    public class WindowsContactTests
    {
        public WindowsContactTests()
        {
            // The dates are parsed with the current culture; the tests fix it so no machine's culture counts.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void Full_row_fills_a_contact()
        {
            // GetTempFileName creates an empty file, which the bitmap then overwrites with a 40 by
            // 30 PNG.
            string path = Path.GetTempFileName();
            using (Bitmap picture = new Bitmap(40, 30))
            {
                picture.Save(path, ImageFormat.Png);
            }
            Contact c;
            try
            {
                // The call sits inside try so the temporary file is deleted even if building
                // fails.
                c = Row.Contact(false, Row.Full(), false, path);
            }
            finally
            {
                File.Delete(path);
            }

            Assert.Equal("Ann SmitDEMO", c.Names["Personal"].FormattedName);
            Assert.Equal("SmitDEMO", c.Names["Personal"].FamilyName);
            Assert.Equal("ann@DEMO", c.EmailAddresses["Preferred"].Address);
            Assert.Equal("SpriDEMO ld", c.Addresses["Personal"].Locality);
            // The cell "x##y" is expected back as "x y".
            Assert.Equal("x y", c.Urls["Personal"].OriginalString);
            // Index 24 of the Full row is the business voice number.
            Assert.Equal("555-DEMO", c.PhoneNumbers["Business", "Voice"].Number);
            Assert.Equal(Gender.Female, c.Gender);
            Assert.Equal(new DateTime(1985, 3, 7), c.Dates["wab:Birthday"]);
            Assert.Equal("Bob", c.People["wab:Spouse"]);
            Photo photo = c.Photos["UserTile"];
            // The source was a PNG, yet the photo is expected as JPEG content at 100 by 100
            // pixels.
            Assert.Equal(".jpeg", photo.ContentType);
            using (Image tile = Image.FromStream(photo.Value))
            {
                Assert.Equal(ImageFormat.Jpeg, tile.RawFormat);
                Assert.Equal(new Size(100, 100), tile.Size);
            }
        }

        [Fact]
        public void Null_cell_gives_no_contact()
        {
            string[] cells = Row.Full();
            // A single null cell is expected to make the whole build return null, not throw.
            cells[Row.Note] = null;
            Assert.Null(Row.Contact(false, cells, false, ""));
        }

        [Fact]
        public void Blank_cells_add_no_email_address_url_or_phone()
        {
            // Row.Blank fills the address, phone and web cells with single spaces.
            Contact c = Row.Contact(false, Row.Blank(), false, "");
            Assert.Null(c.EmailAddresses["Preferred"]);
            Assert.Null(c.EmailAddresses["Personal"]);
            foreach (string label in new[] { "Personal", "Business" })
            {
                Assert.Null(c.Addresses[label]);
                Assert.Null(c.Urls[label]);
                foreach (string kind in new[] { "Voice", "Fax", "Cellular", "Pager" })
                {
                    Assert.Null(c.PhoneNumbers[label, kind]);
                }
            }
        }

        [Fact]
        public void Flag_picks_the_date_format()
        {
            string[] cells = Row.Full();
            // The birthday has a time of day and the anniversary does not, so each mode accepts
            // exactly one of them.
            cells[Row.BDay] = "3/7/1985 12:00:00 AM";
            cells[Row.Anniversary] = "6/21/2010";

            Contact flagged = Row.Contact(true, cells, false, "");
            Assert.Equal(new DateTime(1985, 3, 7), flagged.Dates["wab:Birthday"]);
            Assert.Null(flagged.Dates["wab:Anniversary"]);

            Contact plain = Row.Contact(false, cells, false, "");
            Assert.Null(plain.Dates["wab:Birthday"]);
            Assert.Equal(new DateTime(2010, 6, 21), plain.Dates["wab:Anniversary"]);
        }

        [Fact]
        public void Image_used_as_url_links_the_relative_or_absolute_path()
        {
            // The test expects a relative path to stay a relative Uri, not to be resolved against
            // any base.
            Contact c = Row.Contact(false, Row.Full(), true, "photos/ann.jpg");
            Assert.Equal(new Uri("photos/ann.jpg", UriKind.Relative), c.Photos["UserTile"].Url);
            c = Row.Contact(false, Row.Full(), true, "http://example.com/ann.jpg");
            Assert.Equal(new Uri("http://example.com/ann.jpg"), c.Photos["UserTile"].Url);
        }
    }
}
