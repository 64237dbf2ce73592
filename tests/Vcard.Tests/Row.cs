/*
 * Supplies shared row data for both test classes: index constants, a filled row and a mostly blank
 * row. Two adapters spread a cell array into the 34 positional string arguments of the two
 * GetWindowsContact methods, with the mode flag and image arguments passed through.
 */
using System.Text;
using Microsoft.Communications.Contacts;

namespace Vcard.Tests
{
    /// <summary>
    /// One row of text cells, in the order both GetWindowsContact methods take them.
    /// </summary>
    static class Row
    {
        /// <summary>
        /// These are the indexes of the cells that tests overwrite. Gender sits at 30, between Note
        /// and BDay.
        /// </summary>
        public const int Note = 29, BDay = 31, Anniversary = 32;

        /// <summary>
        /// Mixes filled and empty cells. It includes '&amp;' for the escaping checks, "x##y" as the
        /// home web site, and a business voice number at index 24.
        /// </summary>
        public static string[] Full()
        {
            return new[] { "Ann", "", "Smithson", "Dr", "Annie", "Dev", "R&D", "A&B", "ann@x.io", "", "1 Main St", "Springfield", "IL", "62701", "USA", "555-0100", "", "", "x##y",
                "", "", "", "", "", "555-0199", "", "", "", "", "", "F", "3/7/1985", "", "Bob" };
        }

        /// <summary>
        /// Cells 10 through 27 hold a single space, and the rest after the name are empty. This
        /// lets the tests check that whitespace-only cells add no e-mail, address, web site or
        /// phone.
        /// </summary>
        public static string[] Blank()
        {
            return new[] { "Ann", "", "", "", "", "", "", "", "", "", " ", " ", " ", " ", " ", " ", " ", " ", " ",
                " ", " ", " ", " ", " ", " ", " ", " ", " ", "", "", "", "", "", "" };
        }

        /// <summary>
        /// r must have at least 34 cells, or the indexing throws IndexOutOfRangeException.
        /// </summary>
        public static StringBuilder Xml(bool Run_with_DLL_OfficeNotInstaled, string[] r, bool Image_Use_As_URL, string _Image_path)
        {
            return Add_Window_Contact_Normal_Mode.GetWindowsContact(Run_with_DLL_OfficeNotInstaled, r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15], r[16],
                r[17], r[18], r[19], r[20], r[21], r[22], r[23], r[24], r[25], r[26], r[27], r[28], r[29], r[30], r[31], r[32], r[33], Image_Use_As_URL, _Image_path);
        }

        /// <summary>
        /// Uses the same cell order as Xml, so one array serves both builders.
        /// </summary>
        public static Contact Contact(bool Run_with_DLL_OfficeNotInstaled, string[] r, bool Image_Use_As_URL, string _Image_path)
        {
            return Add_Windows_Contact.GetWindowsContact(Run_with_DLL_OfficeNotInstaled, r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15], r[16],
                r[17], r[18], r[19], r[20], r[21], r[22], r[23], r[24], r[25], r[26], r[27], r[28], r[29], r[30], r[31], r[32], r[33], Image_Use_As_URL, _Image_path);
        }
    }
}
