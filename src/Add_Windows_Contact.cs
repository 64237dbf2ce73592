/*
 * Builds a contact object from a flat set of string fields. Every text field except gender, the
 * two dates and the image path goes first through DEMO_VALIDATION, which keeps short runs of
 * characters and puts "DEMO " in place of the rest. It then goes through
 * stripNonValidXMLCharacters, so only XML-legal characters reach the contact. GetWindowsContact
 * fills names, position, email, addresses, URLs, phones, note, gender, dates, spouse and photo,
 * adding each part only when its input is non-blank. ToStream turns a resized picture into a JPEG
 * stream for the photo, and an exception that no inner catch handles makes GetWindowsContact
 * return null.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Communications.Contacts;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Vcard
{
    /// <summary>
    /// Static helpers only; the class keeps no state, so the methods can be called in any order.
    /// </summary>
    class Add_Windows_Contact
    {
        /// <summary>
        /// Builds the contact in three passes: demo masking, then XML character stripping, then
        /// filling the contact part by part. Every string argument is read, so a null in any of
        /// them throws inside the outer try and the method returns null.
        /// Run_with_DLL_OfficeNotInstaled picks the date format, and Image_Use_As_URL picks between
        /// a URI photo and a loaded, resized file.
        /// </summary>
        public static Contact GetWindowsContact(bool Run_with_DLL_OfficeNotInstaled,string _firstName, string _middleName, string _lastName, string _personal_title, string _nickname, string _title, string _department,
                              string _compnyname, string _email_1, string _email_2, string _home_street, string _home_city, string _home_state,
                              string _home_postalcode, string _home_country, string _home_phone, string _home_fax, string _home_cell, string _home_website,
                              string _work_street, string _work_city, string _work_state, string _work_postalcode, string _work_country, string _work_phone, string _work_fax, string _work_pager,
                              string _work_website, string _work_office, string _note, string _gender, string _BDay_date, string _Anneverary_Date,string _spouce_and_partner,
                              bool Image_Use_As_URL,string _Image_path)
        {
            try
            {
                // Masking runs before stripping, so it counts characters that stripping may later
                // remove. Its Trim also turns whitespace-only fields into empty strings, which the
                // plain Length checks below rely on.
                _firstName = DEMO_VALIDATION(_firstName);
                _middleName = DEMO_VALIDATION(_middleName);
                _lastName = DEMO_VALIDATION(_lastName);
                _personal_title = DEMO_VALIDATION(_personal_title);
                _nickname = DEMO_VALIDATION(_nickname);
                _title = DEMO_VALIDATION(_title);
                _department = DEMO_VALIDATION(_department);
                _compnyname = DEMO_VALIDATION(_compnyname);
                _email_1 = DEMO_VALIDATION(_email_1);
                _email_2 = DEMO_VALIDATION(_email_2);
                _home_street = DEMO_VALIDATION(_home_street);
                _home_city = DEMO_VALIDATION(_home_city);
                _home_state = DEMO_VALIDATION(_home_state);
                _home_postalcode = DEMO_VALIDATION(_home_postalcode);
                _home_country = DEMO_VALIDATION(_home_country);
                _home_phone = DEMO_VALIDATION(_home_phone);
                _home_fax = DEMO_VALIDATION(_home_fax);
                _home_cell = DEMO_VALIDATION(_home_cell);
                _home_website = DEMO_VALIDATION(_home_website);
                _work_street = DEMO_VALIDATION(_work_street);
                _work_city = DEMO_VALIDATION(_work_city);
                _work_state = DEMO_VALIDATION(_work_state);
                _work_postalcode = DEMO_VALIDATION(_work_postalcode);
                _work_country = DEMO_VALIDATION(_work_country);
                _work_phone = DEMO_VALIDATION(_work_phone);
                _work_fax = DEMO_VALIDATION(_work_fax);
                _work_pager = DEMO_VALIDATION(_work_pager);
                _work_website = DEMO_VALIDATION(_work_website);
                _work_office = DEMO_VALIDATION(_work_office);
                _note = DEMO_VALIDATION(_note);
                _spouce_and_partner = DEMO_VALIDATION(_spouce_and_partner);


                // After masking no field can be null, so these calls only drop characters outside
                // the XML 1.0 ranges.
                _firstName = stripNonValidXMLCharacters(_firstName);
                _middleName = stripNonValidXMLCharacters(_middleName);
                _lastName = stripNonValidXMLCharacters(_lastName);
                _personal_title = stripNonValidXMLCharacters(_personal_title);
                _nickname = stripNonValidXMLCharacters(_nickname);
                _title = stripNonValidXMLCharacters(_title);
                _department = stripNonValidXMLCharacters(_department);
                _compnyname = stripNonValidXMLCharacters(_compnyname);
                _email_1 = stripNonValidXMLCharacters(_email_1);
                _email_2 = stripNonValidXMLCharacters(_email_2);
                _home_street = stripNonValidXMLCharacters(_home_street);
                _home_city = stripNonValidXMLCharacters(_home_city);
                _home_state = stripNonValidXMLCharacters(_home_state);
                _home_postalcode = stripNonValidXMLCharacters(_home_postalcode);
                _home_country = stripNonValidXMLCharacters(_home_country);
                _home_phone = stripNonValidXMLCharacters(_home_phone);
                _home_fax = stripNonValidXMLCharacters(_home_fax);
                _home_cell = stripNonValidXMLCharacters(_home_cell);
                _home_website = stripNonValidXMLCharacters(_home_website);
                _work_street = stripNonValidXMLCharacters(_work_street);
                _work_city = stripNonValidXMLCharacters(_work_city);
                _work_state = stripNonValidXMLCharacters(_work_state);
                _work_postalcode = stripNonValidXMLCharacters(_work_postalcode);
                _work_country = stripNonValidXMLCharacters(_work_country);
                _work_phone = stripNonValidXMLCharacters(_work_phone);
                _work_fax = stripNonValidXMLCharacters(_work_fax);
                _work_pager = stripNonValidXMLCharacters(_work_pager);
                _work_website = stripNonValidXMLCharacters(_work_website);
                _work_office = stripNonValidXMLCharacters(_work_office);
                _spouce_and_partner = stripNonValidXMLCharacters(_spouce_and_partner);
                _note = stripNonValidXMLCharacters(_note);


                // Each part below is added under a fixed label, such as "Personal" or "Business",
                // and only when its input has text. Blank fields leave that label unset rather
                // than empty.
                Contact c = new Contact(ContactTypes.Contact);
                // The first argument joins the non-empty first, middle and last name with spaces.
                // The single-space arguments fill parts that have no column.
                c.Names["Personal"] = new Name(string.Join(" ", new[] { _firstName, _middleName, _lastName }.Where(part => part.Length > 0)), " ", " ", _personal_title, _firstName, _middleName, _lastName, " ", " ", _nickname);
                // The company, department, office and title fill the business position; the
                // single-space arguments stand for parts this method has no input for.
                c.Positions["Business"] = new Position(" ", " ", _compnyname, _department, _work_office, _title, " ");

                // The first address is stored as "Preferred" and the second as "Personal". Either
                // can be absent on its own.
                if ((_email_1.Length > 0))
                {
                    c.EmailAddresses["Preferred"] = new EmailAddress(_email_1);
                }

                if ((_email_2.Length > 0))
                {
                    c.EmailAddresses["Personal"] = new EmailAddress(_email_2, "Personal");
                }


                // The home address is written when any one of its five parts is non-blank. Its
                // first and seventh values are always empty strings.
                if (_home_street.Trim().Length > 0 || _home_city.Trim().Length > 0 || _home_state.Trim().Length > 0 || _home_postalcode.Trim().Length > 0 || _home_country.Trim().Length > 0)
                {
                    c.Addresses["Personal"] = new PhysicalAddress("", _home_street, _home_city, _home_state, _home_postalcode, _home_country, "", "Personal");
                }

                // Each "##" pair in the site text becomes one space before the Uri is built, so
                // "a##b" turns into "a b".
                if (_home_website.Contains("##"))
                {
                    _home_website = _home_website.Replace("##", " ");
                }
                if (_home_website.Trim().Length > 0)
                {
                    try
                    {
                        // RelativeOrAbsolute accepts text without a scheme. If the Uri constructor
                        // still throws, the empty catch leaves the contact with no personal URL.
                        c.Urls["Personal"] = new Uri(_home_website, UriKind.RelativeOrAbsolute);
                    }
                    catch
                    {
                    }
                }
                if (_home_phone.Trim().Length > 0)
                {
                    // Phone entries use two labels, the place and the kind, so the home voice, fax
                    // and cell numbers sit side by side under "Personal".
                    c.PhoneNumbers["Personal","Voice"] = new PhoneNumber(_home_phone);
                }

                if (_home_fax.Trim().Length > 0)
                {
                    c.PhoneNumbers["Personal","Fax"] = new PhoneNumber(_home_fax);
                }

                if (_home_cell.Trim().Length > 0)
                {
                    c.PhoneNumbers["Personal","Cellular"] = new PhoneNumber(_home_cell);
                }



                // Same rule as the home address: any non-blank part creates the "Business"
                // address.
                if (_work_street.Trim().Length > 0 || _work_city.Trim().Length > 0 || _work_state.Trim().Length > 0 || _work_postalcode.Trim().Length > 0 || _work_country.Trim().Length > 0)
                {
                    c.Addresses["Business"] = new PhysicalAddress("", _work_street, _work_city, _work_state, _work_postalcode, _work_country, "", "Business");
                }

                // Same "##" to space rule as the home site.
                if (_work_website.Contains("##"))
                {
                    _work_website = _work_website.Replace("##", " ");
                }
                if (_work_website.Trim().Length > 0)
                {
                    try
                    {
                        // A URL the constructor rejects is skipped silently, as for the home site.
                        c.Urls["Business"] = new Uri(_work_website, UriKind.RelativeOrAbsolute);
                    }
                    catch
                    {
                    }
                }
                if (_work_phone.Trim().Length > 0)
                {

                    c.PhoneNumbers["Business","Voice"] = new PhoneNumber(_work_phone);
                }

                if (_work_fax.Trim().Length > 0)
                {
                    c.PhoneNumbers["Business","Fax"] = new PhoneNumber(_work_fax);
                }

                if (_work_pager.Trim().Length > 0)
                {
                    c.PhoneNumbers["Business","Pager"] = new PhoneNumber(_work_pager);
                }

                // The note is stored only when it has text after trimming.
                if (_note.Trim().Length > 0)
                {
                    c.Notes =_note;
                }

                // Gender is neither masked nor stripped. A blank value leaves the gender unset.
                if (_gender.Trim().Length > 0)
                {


                    // Matching is ordinal and ignores case but not padding: "male" gives Male,
                    // while " Male " matches nothing and falls to Unknown.
                    if (_gender.Equals("Male", StringComparison.OrdinalIgnoreCase) || _gender.Equals("M", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Boy",StringComparison.OrdinalIgnoreCase) || _gender.Equals("Man",StringComparison.OrdinalIgnoreCase) || _gender.Equals("Gentleman",StringComparison.OrdinalIgnoreCase))
                    {
                        c.Gender = Gender.Male;
                    }
                    else if (_gender.Equals("Female", StringComparison.OrdinalIgnoreCase) || _gender.Equals("F", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Girl",StringComparison.OrdinalIgnoreCase) || _gender.Equals("Woman",StringComparison.OrdinalIgnoreCase) || _gender.Equals("Lady",StringComparison.OrdinalIgnoreCase))
                    {
                        c.Gender = Gender.Female;
                    }
                    else
                    {
                        // Any non-blank value outside both lists, such as "X", is stored as
                        // Unknown rather than dropped.
                        c.Gender = Gender.Unknown;
                    }
                }



                if (_BDay_date.Trim().Length > 0)
                {
                    try
                    {
                        // If parsing throws, the catch skips the assignment and no birthday is set.
                        DateTime _Bday;
                        // A null provider means the current culture supplies the AM/PM designator.
                        // With the flag set, "3/7/1985 12:00:00 AM" parses. Without it only the
                        // date form is accepted, such as "3/7/1985".
                        if (Run_with_DLL_OfficeNotInstaled)
                        {
                            _Bday = DateTime.ParseExact(_BDay_date, "M/d/yyyy hh:mm:ss tt", null);
                        }
                        else
                        {
                            _Bday = DateTime.ParseExact(_BDay_date, "M/d/yyyy", null);
                        }
                        c.Dates["wab:Birthday"] = _Bday;
                    }
                    catch
                    {
                    }
                }
                // Parsed like the birthday, using the same flag and the same formats. A failed
                // parse leaves the anniversary unset.
                if (_Anneverary_Date.Trim().Length > 0)
                {
                    try
                    {
                        DateTime _Anneverary;
                        if (Run_with_DLL_OfficeNotInstaled)
                        {
                            _Anneverary = DateTime.ParseExact(_Anneverary_Date, "M/d/yyyy hh:mm:ss tt", null);
                        }
                        else
                        {
                            _Anneverary = DateTime.ParseExact(_Anneverary_Date, "M/d/yyyy", null);
                        }
                        c.Dates["wab:Anniversary"] = _Anneverary;
                    }
                    catch
                    {
                    }
                }

                // The spouse or partner name is stored as a plain string under the "wab:Spouse"
                // key.
                if (_spouce_and_partner.Trim().Length > 0)
                {
                    c.People["wab:Spouse"] = _spouce_and_partner;
                }

                // The image path is neither masked nor stripped, and an empty path means no photo.
                if (_Image_path.Length > 0)
                {

                    if (Image_Use_As_URL)
                    {
                        try
                        {
                            // The path is passed as a relative or absolute Uri. A string the
                            // constructor rejects leaves the contact without a photo.
                            c.Photos["UserTile"] = new Photo(new Uri(_Image_path, UriKind.RelativeOrAbsolute));
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            // The picture is scaled to exactly 100 by 100 pixels without keeping
                            // its aspect ratio. The JPEG bytes are copied into the stream before
                            // both images are disposed. A missing or unreadable file is caught,
                            // and the contact is left without a photo.
                            using (Image sourceImage = Image.FromFile(_Image_path))
                            using (Bitmap resizebmp = new Bitmap(sourceImage, new Size(100, 100)))
                            {
                                Stream personPhotoStream = ToStream(resizebmp, ImageFormat.Jpeg);
                                c.Photos["UserTile"] = new Photo(personPhotoStream, ".jpeg");
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return c;
            }
            catch
            {
                // Reached when an exception escapes every inner catch, for example from a null
                // argument. The caller gets null, never a half-filled contact.
                return null;
            }
        }

        /// <summary>
        /// Encodes the image in the given format into a new memory stream. The stream is left open
        /// and handed to the caller.
        /// </summary>
        public static Stream ToStream(Image image, ImageFormat format)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, format);
            // Saving leaves the position at the end of the data, so it is rewound here. A reader
            // starting at the end would see no bytes.
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Keeps only characters allowed in XML 1.0 text: tab, LF, CR, 0x20-0xD7FF, 0xE000-0xFFFD
        /// and surrogate pairs. Null or empty input gives an empty string.
        /// </summary>
        public static string stripNonValidXMLCharacters(string textIn)
        {
            try
            {
                StringBuilder textOut = new StringBuilder();
                if (textIn == null || textIn == string.Empty) return string.Empty;
                for (int i = 0; i < textIn.Length; i++)
                {
                    char current = textIn[i];
                    // A char is a single UTF-16 unit, so it can never fall in 0x10000-0x10FFFF.
                    // Surrogate halves (0xD800-0xDFFF) match no range, so characters outside the
                    // Basic Multilingual Plane are kept as whole surrogate pairs; a lone half is removed.
                    if ((current == 0x9 || current == 0xA || current == 0xD) || ((current >= 0x20) && (current <= 0xD7FF)) || ((current >= 0xE000) && (current <= 0xFFFD)) || ((current >= 0x10000) && (current <= 0x10FFFF))) textOut.Append(current);
                    else if (char.IsSurrogatePair(textIn, i)) textOut.Append(textIn, i++, 2);
                }

                return textOut.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps the first four characters, then puts "DEMO " in place of the next five. After that
        /// it keeps three and replaces five, over and over, and trims the result. For example,
        /// "JohnSmith" becomes "JohnDEMO", and a string of four or fewer characters is only
        /// trimmed. Null input throws.
        /// </summary>
        public static string DEMO_VALIDATION(string Temp_String)
        {
            if (Temp_String.Length > 0)
            {
                int Counter = 0;
                string m_xOriginalString = Temp_String;
                string m_xProcsesedString = "";
                string Temp = string.Empty;
                for (int i = 0; i < Temp_String.Length; i++)
                {
                    Temp = m_xOriginalString.Substring(i, 1);

                    // Counter reaches 4 after four kept characters. This branch then skips the
                    // current character and, through i + 4 and the loop increment, four more.
                    if (Counter > 3)
                    {
                        m_xProcsesedString = m_xProcsesedString + "DEMO ";
                        i = i + 4;
                        // Counter is reset to 0 and then raised to 1 below, so only three
                        // characters are kept before the next "DEMO ".
                        Counter = 0;
                    }
                    else
                    {
                        m_xProcsesedString = m_xProcsesedString + Temp;
                    }
                    Counter = Counter + 1;
                }
                // Trim removes the trailing space of a final "DEMO " and any outer whitespace of
                // the input. A whitespace-only input comes out empty.
                Temp_String = m_xProcsesedString.Trim();

            }
            return Temp_String;
        }
    }
}
