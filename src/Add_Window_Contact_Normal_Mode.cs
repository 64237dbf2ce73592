/*
 * Builds a contact XML document in the Windows Contact schema from a flat list of field strings
 * and returns it in a StringBuilder. GetWindowsContact first runs most text fields through three
 * passes in a fixed order: DEMO_VALIDATION puts a "DEMO " marker into values longer than four
 * characters, stripNonValidXMLCharacters drops characters that XML 1.0 forbids, and
 * Replace_XML_String escapes markup characters. It then appends elements in a fixed sequence,
 * writing each optional collection only when at least one of its source fields is non-blank.
 * Get_GUID and Get_Creation_Date supply a fresh element ID and a UTC timestamp for each collection
 * item, and Get_Gender and Get_Date normalise gender and date text. The static DT field is scratch
 * space that both date helpers write.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security;

namespace Vcard
{
    /// <summary>
    /// Every member is static, so callers use GetWindowsContact directly without an instance, and
    /// the only state kept between calls is the DT field.
    /// </summary>
    class Add_Window_Contact_Normal_Mode
    {
        /// <summary>
        /// Written by Get_Date and Get_Creation_Date and read back within the same call right after
        /// the assignment, so its value between calls means nothing. Because it is static, there is
        /// one field for the whole process, shared by all callers at once.
        /// </summary>
        static DateTime DT;

        /// <summary>
        /// Every string argument must be non-null, because the first step that touches each one
        /// reads its Length or calls Trim on it. Run_with_DLL_OfficeNotInstaled is used only to
        /// choose the date format in Get_Date. Image_Use_As_URL chooses between writing the photo
        /// as a path and embedding its encoded content. The result is the builder itself, ending
        /// with the closing contact tag.
        /// </summary>
        public static StringBuilder GetWindowsContact(bool Run_with_DLL_OfficeNotInstaled, string _firstName, string _middleName, string _lastName, string _personal_title, string _nickname, string _title, string _department, string _compnyname,
            string _email_1, string _email_2, string _home_street, string _home_city,
            string _home_state, string _home_postalcode, string _home_country, string _home_phone, string _home_fax, string _home_cell,
            string _home_website, string _work_street, string _work_city, string _work_state, string _work_postalcode, string _work_country, string _work_phone,
            string _work_fax, string _work_pager, string _work_website, string _work_office, string _note, string _gender, string _BDay_date, string _Anneverary_Date, string _spouce_and_partner, bool Image_Use_As_URL, string _Image_path)
        {
            // The marker must go in before stripping and escaping. If it ran after escaping, it
            // could cut an entity such as "&amp;" in half and leave broken markup in the element
            // text. Gender, dates and the image path are not marked, because they are mapped,
            // parsed or used as a file path further down.
            _firstName = DEMO_VALIDATION(_firstName);
            // Each call returns the value trimmed at both ends, so a field holding only spaces
            // comes back empty, and from here on a Length test and a Trim().Length test give the
            // same answer for these fields.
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

            // Escaping turns the five XML special characters into entities, so user text can't
            // open or close tags in the output. For example "A<B" becomes "A&lt;B" and "R&D"
            // becomes "R&amp;D".
            _firstName = Replace_XML_String(_firstName);
            _middleName = Replace_XML_String(_middleName);
            _lastName = Replace_XML_String(_lastName);
            _personal_title = Replace_XML_String(_personal_title);
            _nickname = Replace_XML_String(_nickname);
            _title = Replace_XML_String(_title);
            _department = Replace_XML_String(_department);
            _compnyname = Replace_XML_String(_compnyname);
            _email_1 = Replace_XML_String(_email_1);
            _email_2 = Replace_XML_String(_email_2);
            _home_street = Replace_XML_String(_home_street);
            _home_city = Replace_XML_String(_home_city);
            _home_state = Replace_XML_String(_home_state);
            _home_postalcode = Replace_XML_String(_home_postalcode);
            _home_country = Replace_XML_String(_home_country);
            _home_phone = Replace_XML_String(_home_phone);
            _home_fax = Replace_XML_String(_home_fax);
            _home_cell = Replace_XML_String(_home_cell);
            _home_website = Replace_XML_String(_home_website);
            _work_street = Replace_XML_String(_work_street);
            _work_city = Replace_XML_String(_work_city);
            _work_state = Replace_XML_String(_work_state);
            _work_postalcode = Replace_XML_String(_work_postalcode);
            _work_country = Replace_XML_String(_work_country);
            _work_phone = Replace_XML_String(_work_phone);
            _work_fax = Replace_XML_String(_work_fax);
            _work_pager = Replace_XML_String(_work_pager);
            _work_website = Replace_XML_String(_work_website);
            _work_office = Replace_XML_String(_work_office);
            _spouce_and_partner = Replace_XML_String(_spouce_and_partner);
            _note = Replace_XML_String(_note);

            // All output collects in this single builder, and nothing is written to disk in this
            // method.
            StringBuilder builder = new StringBuilder();

            builder.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            builder.AppendLine();
            // The root declares the contact namespace under prefix c and the XML Schema instance
            // namespace that the xsi:nil attribute below needs. The matching close tag is appended
            // only just before the return, so every element added in between becomes a child of
            // c:contact.
            builder.Append("<c:contact c:Version=\"1\" xmlns:c=\"http://schemas.microsoft.com/Contact\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            builder.AppendLine();

            //Gender
            if (_gender.Length > 0)
            {
                // Gender skips the three text passes, but Get_Gender maps it to one of three fixed
                // words, so raw input never reaches the output. A value of only spaces passes the
                // Length test here and becomes "Unspecified".
                _gender = Get_Gender(_gender);
                builder.Append("<c:Gender>" + _gender + "</c:Gender>");
                builder.AppendLine();
            }
            //Notes
            if (_note.Length > 0)
            {
                // Tab, line feed and carriage return survive the strip pass, so a multi-line note
                // keeps its line breaks inside this element.
                builder.Append("<c:Notes>" + _note + "</c:Notes>");
                builder.AppendLine();
            }

            // Extended is always written, as an explicit nil element, whatever the input.
            builder.Append("<c:Extended xsi:nil=\"true\" />");
            builder.AppendLine();

            // Creation date
            builder.Append("<c:CreationDate>" + Get_Creation_Date() + "</c:CreationDate>");
            // Get_Creation_Date reads the clock again on each call, so this creation date and the
            // ModificationDate attributes written later can differ by a second if the build
            // crosses a second boundary.
            builder.AppendLine();

            // start collection of contact ID
            builder.Append("<c:ContactIDCollection>\n");
            // The mix of "\n" and AppendLine adds only whitespace between tags, never inside
            // element text.
            builder.AppendLine();

            // single collection item for contact ID
            builder.Append("<c:ContactID c:ElementID=\"" + Get_GUID() + "\">\n");
            // Get_GUID is called once here and again for the Value below, so the ElementID
            // attribute and the ID value inside it are two different random GUIDs.
            builder.AppendLine();

            builder.Append("<c:Value>" + Get_GUID() + "</c:Value>\n");
            builder.AppendLine();

            // end tag for  single collection item for contact
            builder.Append("</c:ContactID>\n");
            builder.AppendLine();

            // ending tag  for collection of contact ID
            builder.Append("</c:ContactIDCollection>\n");
            builder.AppendLine();

            // start collection of name struct
            builder.Append("<c:NameCollection>\n");
            builder.AppendLine();

            // start single name struct collection item
            builder.Append("<c:Name c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
            // Every collection item in the document carries the same three attributes: a new GUID
            // as ElementID, version 1, and a ModificationDate in the same format as CreationDate.
            builder.AppendLine();

            // formatted name
            builder.Append("<c:FormattedName>" + string.Join(" ", new[] { _firstName, _middleName, _lastName }.Where(part => part.Length > 0)) + "</c:FormattedName>\n");
            // Only non-empty parts are joined, with single spaces, so first "Ann", middle "" and
            // last "Lee" give "Ann Lee", and three empty parts give an empty element. The parts
            // are the processed values, so a first name of "ABCDEFGH" shows here as "ABCDDEMO".
            builder.AppendLine();
            // personnel title
            if (_personal_title.Length > 0)
            {
                // Title here takes the personal title. The job title goes into the Position block
                // further down.
                builder.Append("<c:Title>" + _personal_title + "</c:Title>\n");
                builder.AppendLine();
            }
            //NickName
            if (_nickname.Length > 0)
            {
                builder.Append("<c:NickName>" + _nickname + "</c:NickName>\n");
                builder.AppendLine();
            }
            //MiddleName
            if (_middleName.Length > 0)
            {
                // Each name part gets its own element only when it is non-empty, which is simpler
                // here because the marking pass has already trimmed away blank input.
                builder.Append("<c:MiddleName>" + _middleName + "</c:MiddleName>\n");
                builder.AppendLine();
            }
            // first name
            if (_firstName.Length > 0)
            {
                builder.Append("<c:GivenName>" + _firstName + "</c:GivenName>");
                builder.AppendLine();
            }
            // last name
            if (_lastName.Length > 0)
            {
                builder.Append("<c:FamilyName>" + _lastName + "</c:FamilyName>\n");
                builder.AppendLine();
            }
            // label
            builder.Append("<c:LabelCollection>\n");
            // The name block is always written and always labelled Personal, even when every name
            // field is empty.
            builder.Append("<c:Label>Personal</c:Label>\n");
            builder.Append("</c:LabelCollection>\n");
            builder.AppendLine();

            // single name struct collection item end tag
            builder.Append("</c:Name>\n");
            builder.AppendLine();

            // execute ending tag for collection of name struct
            builder.Append("</c:NameCollection>\n");
            builder.AppendLine();

            // start collection of position struct
            if (_work_office.Length > 0 || _title.Length > 0 || _department.Length > 0 || _compnyname.Length > 0)
            {
                // The position block opens when any of office, job title, department or company is
                // non-empty. Only the fields that have content get elements, and the block is
                // labelled Business.
                builder.Append("<c:PositionCollection>\n");
                builder.AppendLine();
                // start single position struct collection item

                builder.Append("<c:Position c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                builder.AppendLine();

                // office
                if (_work_office.Length > 0)
                {
                    builder.Append("<c:Office>" + _work_office + "</c:Office>\n");
                    builder.AppendLine();
                }
                // title
                if (_title.Length > 0)
                {
                    builder.Append("<c:JobTitle>" + _title + "</c:JobTitle>\n");
                    builder.AppendLine();
                }
                // department
                if (_department.Length > 0)
                {
                    builder.Append("<c:Department>" + _department + "</c:Department>\n");
                    builder.AppendLine();
                }
                // company
                if (_compnyname.Length > 0)
                {
                    builder.Append("<c:Company>" + _compnyname + "</c:Company>\n");
                    builder.AppendLine();
                }
                // label
                builder.Append("<c:LabelCollection>\n");
                builder.Append("<c:Label>Business</c:Label>\n");
                builder.Append("</c:LabelCollection>\n");
                builder.AppendLine();

                // end tag for single position struct collection item
                builder.Append("</c:Position>\n");
                builder.AppendLine();

                // end tag for collection of position struct
                builder.Append("</c:PositionCollection>\n");
            }
            // start collection of email address
            if (_email_1.Length > 0 || _email_2.Length > 0)
            {
                // The email collection opens only when at least one of the two addresses is
                // non-empty, and each address then gets its own item.
                builder.Append("<c:EmailAddressCollection>\n");
                builder.AppendLine();
                // business email
                if (_email_1.Length > 0)
                {
                    builder.Append("<c:EmailAddress c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    builder.AppendLine();
                    // The first address gets the Preferred label and no Type element. So when only
                    // the second address is given, no address is marked Preferred.
                    builder.Append("<c:Address>" + _email_1 + "</c:Address>\n");
                    builder.AppendLine();
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Preferred</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    builder.AppendLine();
                    // end tag for single email address struct collection item
                    builder.Append("</c:EmailAddress>\n");
                    builder.AppendLine();
                }

                // personal email
                if (_email_2.Length > 0)
                {
                    builder.Append(" <c:EmailAddress c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    builder.AppendLine();
                    // The second address is tagged both with Type Personal and with the Personal
                    // label.
                    builder.Append("<c:Type>Personal</c:Type>\n");
                    builder.AppendLine();
                    builder.Append("<c:Address>" + _email_2 + "</c:Address>\n");
                    builder.AppendLine();
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Personal</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    builder.AppendLine();
                    builder.Append("</c:EmailAddress>\n");
                    builder.AppendLine();
                }

                // end tag for collection of email address 
                builder.Append("</c:EmailAddressCollection>\n");
                builder.AppendLine();
            }
            // Address and Postal Code

            if (_home_postalcode.Trim().Length > 0 || _home_street.Trim().Length > 0 || _home_state.Trim().Length > 0 || _home_country.Trim().Length > 0 || _home_city.Trim().Length > 0 || _work_postalcode.Trim().Length > 0 || _work_street.Trim().Length > 0 || _work_state.Trim().Length > 0 || _work_country.Trim().Length > 0 || _work_city.Trim().Length > 0)
            {
                // start collection of physical address
                builder.Append("<c:PhysicalAddressCollection>\n");
                // The address collection opens when any of the ten home or work fields is
                // non-blank. Each side then checks its own five fields to decide whether to write
                // an item.
                builder.AppendLine();
                // Home Address
                if (_home_postalcode.Trim().Length > 0 || _home_street.Trim().Length > 0 || _home_state.Trim().Length > 0 || _home_country.Trim().Length > 0 || _home_city.Trim().Length > 0)
                {
                    // start single physical address collection item
                    builder.Append("<c:PhysicalAddress c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    builder.AppendLine();
                    // zip code

                    builder.Append("<c:PostalCode >" + _home_postalcode + "</c:PostalCode>\n");
                    builder.AppendLine();
                    // street address 
                    builder.Append("<c:Street>" + _home_street + "</c:Street>\n");
                    // State goes into Region and city into Locality, and the home item is labelled
                    // Personal.
                    builder.AppendLine();
                    // state as region
                    builder.Append("<c:Region>" + _home_state + "</c:Region>\n");
                    builder.AppendLine();
                    // country
                    builder.Append("<c:Country>" + _home_country + "</c:Country>\n");
                    builder.AppendLine();
                    // city
                    builder.Append("<c:Locality>" + _home_city + "</c:Locality>\n");
                    builder.AppendLine();
                    // label
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Personal</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    builder.AppendLine();

                    // end tag for single physical address collection item
                    builder.Append("</c:PhysicalAddress>\n");
                    builder.AppendLine();
                }


                // Work Address
                if (_work_postalcode.Trim().Length > 0 || _work_street.Trim().Length > 0 || _work_state.Trim().Length > 0 || _work_country.Trim().Length > 0 || _work_city.Trim().Length > 0)
                {
                    // start single physical address collection item
                    builder.Append("<c:PhysicalAddress c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // The work address mirrors the home block field for field, but is labelled
                    // Business.
                    builder.AppendLine();
                    // zip code
                    builder.Append("<c:PostalCode>" + _work_postalcode + "</c:PostalCode>\n");
                    builder.AppendLine();
                    // street address
                    builder.Append("<c:Street>" + _work_street + "</c:Street>\n");
                    builder.AppendLine();
                    // state as region
                    builder.Append("<c:Region>" + _work_state + "</c:Region>\n");
                    builder.AppendLine();
                    // country
                    builder.Append("<c:Country>" + _work_country + "</c:Country>\n");
                    builder.AppendLine();
                    // city
                    builder.Append("<c:Locality>" + _work_city + "</c:Locality>\n");
                    builder.AppendLine();
                    // label
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Business</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    builder.AppendLine();

                    // end tag for single physical address collection item
                    builder.Append("</c:PhysicalAddress>\n");
                    builder.AppendLine();
                }

                // execute end tag for collection of physical address collection item
                builder.Append("</c:PhysicalAddressCollection>\n");
                builder.AppendLine();
            }
            // Website 
            if (_home_website.Trim().Length > 0 || _work_website.Trim().Length > 0)
            {
                // start collection of url
                builder.Append("<c:UrlCollection>\n");
                // Each website becomes its own Url item, labelled Personal for home and Business
                // for work. An item is written only when its own value is non-blank.
                if (_home_website.Trim().Length > 0)
                {
                    // start single url link collection item
                    builder.Append("<c:Url c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // webstie address
                    builder.Append("<c:Value>" + _home_website + "</c:Value>\n");
                    // label for url
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Personal</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    //end tag for single url link collection item
                    builder.Append("</c:Url>\n");
                }

                // work website
                if (_work_website.Trim().Length > 0)
                {
                    // start single url link collection item
                    builder.Append("<c:Url c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // webstie address
                    builder.Append("<c:Value>" + _work_website + "</c:Value>\n");
                    // label for url
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Business</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    //end tag for single url link collection item
                    builder.Append("</c:Url>\n");
                }

                // end tag for collection of url
                builder.Append("</c:UrlCollection>\n");
            }
            // Phone Number 
            if (_home_phone.Trim().Length > 0 || _home_fax.Trim().Length > 0 || _home_cell.Trim().Length > 0 || _work_phone.Trim().Length > 0 || _work_fax.Trim().Length > 0 || _work_pager.Trim().Length > 0)
            {
                // start collection of phone number
                builder.Append("<c:PhoneNumberCollection>\n");
                //home Phone
                if (_home_phone.Trim().Length > 0)
                {
                    // start single phone number collection item
                    builder.Append("<c:PhoneNumber c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // phone number
                    builder.Append("<c:Number>" + _home_phone + "</c:Number>\n");
                    // Each phone entry gets two labels: Personal or Business for the side, plus
                    // Voice, Fax, Cellular or Pager for the kind. Up to six entries are written,
                    // in the fixed order home phone, fax, cell, then work phone, fax, pager.
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Personal</c:Label>\n");
                    builder.Append("<c:Label>Voice</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    // end tag for single phone number collection item
                    builder.Append("</c:PhoneNumber>\n");
                }
                // home fax
                if (_home_fax.Trim().Length > 0)
                {
                    // start single phone number collection item
                    builder.Append("<c:PhoneNumber c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // phone number
                    builder.Append("<c:Number>" + _home_fax + "</c:Number>\n");
                    // Home fax shares the Personal side label with the home phone and differs only
                    // in its Fax kind label.
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Personal</c:Label>\n");
                    builder.Append("<c:Label>Fax</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    //end tag for single phone number collection item
                    builder.Append("</c:PhoneNumber>\n");
                }
                // home cell
                if (_home_cell.Trim().Length > 0)
                {
                    // start single phone number collection item
                    builder.Append("<c:PhoneNumber c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // phone number
                    builder.Append("<c:Number>" + _home_cell + "</c:Number>\n");
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Personal</c:Label>\n");
                    builder.Append("<c:Label>Cellular</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    // end tag for single phone number collection item
                    builder.Append("</c:PhoneNumber>\n");
                }

                // work phone
                if (_work_phone.Trim().Length > 0)
                {
                    // start single phone number collection item
                    builder.Append("<c:PhoneNumber c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // phone number
                    builder.Append("<c:Number>" + _work_phone + "</c:Number>\n");
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Business</c:Label>\n");
                    builder.Append("<c:Label>Voice</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    //end tag for single phone number collection item
                    builder.Append("</c:PhoneNumber>\n");
                }
                // work fax
                if (_work_fax.Trim().Length > 0)
                {
                    // start single phone number collection item
                    builder.Append("<c:PhoneNumber c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // phone number
                    builder.Append("<c:Number>" + _work_fax + "</c:Number>\n");
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Business</c:Label>\n");
                    builder.Append("<c:Label>Fax</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    //end tag for single phone number collection item
                    builder.Append("</c:PhoneNumber>\n");
                }
                //work pager
                if (_work_pager.Trim().Length > 0)
                {
                    // start single phone number collection item
                    builder.Append("<c:PhoneNumber c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">\n");
                    // phone number
                    builder.Append("<c:Number>" + _work_pager + "</c:Number>\n");
                    builder.Append("<c:LabelCollection>\n");
                    builder.Append("<c:Label>Business</c:Label>\n");
                    builder.Append("<c:Label>Pager</c:Label>\n");
                    builder.Append("</c:LabelCollection>\n");
                    //end tag for single phone number collection item
                    builder.Append("</c:PhoneNumber>\n");
                }
                //end tag for collection of phone number
                builder.Append("</c:PhoneNumberCollection>\n");
            }
            // Date
            if (_BDay_date.Trim().Length > 0 || _Anneverary_Date.Trim().Length > 0)
            {
                // Dates are converted only after the raw-text test has passed. Get_Date returns a
                // single space on any parse failure, and the same flag decides which format is
                // expected for both dates.
                _BDay_date = Get_Date(Run_with_DLL_OfficeNotInstaled, _BDay_date);
                _Anneverary_Date = Get_Date(Run_with_DLL_OfficeNotInstaled, _Anneverary_Date);

                // start collection of date
                if (_BDay_date.Trim().Length > 0 || _Anneverary_Date.Trim().Length > 0)
                {
                    // This second test, run on the converted strings, drops any date that failed
                    // to parse, because " " trims to empty. If both dates fail, no DateCollection
                    // is written at all, even though the outer test passed.
                    builder.Append("<c:DateCollection>");

                    //BDay Date  
                    if (_BDay_date.Trim().Length > 0)
                    {
                        // start single date collection item
                        builder.Append("<c:Date c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">");
                        // date
                        builder.Append("<c:Value>" + _BDay_date + "</c:Value>");

                        builder.Append("<c:LabelCollection>");
                        // Birthday and anniversary are told apart only by their wab-prefixed
                        // labels. Both Values hold the ISO-style string that Get_Date produced.
                        builder.Append("<c:Label>wab:Birthday</c:Label>");
                        builder.Append("</c:LabelCollection>");
                        // end tag for single date collection item
                        builder.Append("</c:Date>");
                    }

                    //anniverary date
                    if (_Anneverary_Date.Trim().Length > 0)
                    {
                        // start single date collection item
                        builder.Append("<c:Date c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">");
                        // date
                        builder.Append("<c:Value>" + _Anneverary_Date + "</c:Value>");
                        builder.Append("<c:LabelCollection>");
                        builder.Append("<c:Label>wab:Anniversary</c:Label>");
                        builder.Append("</c:LabelCollection>");
                        // end tag for single date collection item
                        builder.Append("</c:Date>");
                    }

                    // end tag for collection of date
                    builder.Append("</c:DateCollection>");
                }

            }
            //spouce and partner
            if (_spouce_and_partner.Trim().Length > 0)
            {
                // A spouse or partner is written as a single Person holding only a FormattedName
                // and the wab:Spouse label.
                builder.Append("<c:PersonCollection>");
                builder.Append("<c:Person c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">");
                builder.Append("<c:FormattedName>" + _spouce_and_partner + "</c:FormattedName>");
                builder.Append("<c:LabelCollection>");
                builder.Append("<c:Label>wab:Spouse</c:Label>");
                builder.Append("</c:LabelCollection>");
                builder.Append("</c:Person>");
                builder.Append("</c:PersonCollection>");
            }

            //usertile
            if (_Image_path.Trim().Length > 0 && File.Exists(_Image_path))
            {
                // A photo is written only when the path is non-blank and File.Exists finds the
                // file at the moment of the call. Otherwise the photo is left out with no error.
                // The path skipped the three text passes, so it is escaped here where needed.
                if (Image_Use_As_URL)
                {
                    builder.Append("<c:PhotoCollection>");
                    builder.Append("<c:Photo c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">");
                    // In URL mode the escaped file path itself is the content. For example, an
                    // ampersand in a folder name becomes "&amp;".
                    builder.Append("<c:Url>" + Replace_XML_String(_Image_path) + "</c:Url>");
                    builder.Append("<c:LabelCollection>");
                    builder.Append("<c:Label>UserTile</c:Label>");
                    builder.Append("</c:LabelCollection>");
                    builder.Append("</c:Photo>");
                    builder.Append("</c:PhotoCollection>");
                }
                else
                {
                    builder.Append("<c:PhotoCollection>");
                    builder.Append("<c:Photo c:ElementID=\"" + Get_GUID() + "\" c:Version=\"1\" c:ModificationDate=\"" + Get_Creation_Date() + "\">");
                    // In embedded mode the string returned by IMAGE.EncodeWithString is inserted
                    // as returned. The content type is always ".jpeg", whatever the file's
                    // extension.
                    builder.Append("<c:Value c:ContentType=\".jpeg\">" + IMAGE.EncodeWithString(_Image_path) + "</c:Value>");
                    builder.Append("<c:LabelCollection>");
                    builder.Append("<c:Label>UserTile</c:Label>");
                    builder.Append("</c:LabelCollection>");
                    builder.Append("</c:Photo>");
                    builder.Append("</c:PhotoCollection>");
                }
            }
            // end tag for <c:contact> element
            builder.Append("</c:contact>\n");

            // The builder is returned rather than a string, so the caller chooses when to convert
            // it or write it out.
            return builder;
        }

        public static string Get_GUID()
        {
            // Guid.NewGuid gives a new random GUID on each call. The default ToString form is 32
            // lowercase hex digits in five hyphen-separated groups, 36 characters in all.
            return Guid.NewGuid().ToString();
        }

        public static string Get_Gender(string _gender)
        {
            // The comparisons are ordinal and ignore case, so "m", "MALE" and "gentleman" all give
            // "Male". The input is not trimmed, so " M" or any unlisted word gives "Unspecified".
            if (_gender.Equals("Male", StringComparison.OrdinalIgnoreCase) || _gender.Equals("M", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Boy", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Man", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Gentleman", StringComparison.OrdinalIgnoreCase))
                return "Male";
            else if (_gender.Equals("Female", StringComparison.OrdinalIgnoreCase) || _gender.Equals("F", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Girl", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Woman", StringComparison.OrdinalIgnoreCase) || _gender.Equals("Lady", StringComparison.OrdinalIgnoreCase))
                return "Female";
            else
                return "Unspecified";
        }

        /// <summary>
        /// The flag chooses between a date-and-time pattern and a date-only pattern. With a null
        /// provider the current culture supplies the date separator that "/" matches and the AM/PM
        /// designators that "tt" matches.
        /// </summary>
        public static string Get_Date(bool Run_with_DLL_OfficeNotInstaled, string _date)
        {
            try
            {
                if (Run_with_DLL_OfficeNotInstaled)
                {
                    // This pattern expects a 12-hour time with an AM/PM designator. For example
                    // "3/7/1990 02:30:00 PM" parses to 14:30 on 7 March 1990.
                    DT = DateTime.ParseExact(_date, "M/d/yyyy hh:mm:ss tt", null);
                }
                else
                {
                    // "M" and "d" accept one or two digits, so "3/7/1990" and "03/07/1990" both
                    // parse. Any trailing time text makes the exact match fail.
                    DT = DateTime.ParseExact(_date, "M/d/yyyy", null);
                }

                // The parsed value is formatted as it is, with no time zone conversion, and "Z" is
                // appended. So "3/7/1990" gives "1990-03-07T00:00:00Z", and the time part is
                // midnight for the date-only pattern.
                return DT.ToString("yyyy-MM-dd") + "T" + DT.ToString("HH:mm:ss") + "Z";
            }
            catch (Exception Ex)
            {
                // Any failure, whether a format mismatch, an empty string or a null, returns a
                // single space rather than an empty string. The caller's Trim test is what removes
                // these.
                return " ";
            }
        }

        public static string Get_Creation_Date()
        {
            try
            {
                // Uses UTC, matching the "Z" suffix, with whole-second precision in the form
                // yyyy-MM-ddTHH:mm:ssZ.
                DT = DateTime.UtcNow;
                return DT.ToString("yyyy-MM-dd") + "T" + DT.ToString("HH:mm:ss") + "Z";
            }
            catch (Exception Ex)
            {
                // On an exception the attribute or element gets an empty value rather than
                // stopping the build.
                return string.Empty;
            }
        }

        public static string stripNonValidXMLCharacters(string textIn)
        {
            try
            {
                // The output grows character by character. Each character is either kept or
                // dropped, and nothing is replaced.
                StringBuilder textOut = new StringBuilder();
                // Null and empty input both return an empty string before the scan starts.
                if (textIn == null || textIn == String.Empty)
                    return String.Empty;

                char ch;
                for (int i = 0; i < textIn.Length; i++)
                {
                    // For example tab (0x9) is kept, while 0x1 and 0xB fall outside every range
                    // and are dropped.
                    ch = textIn[i];
                    // A C# char is 16-bit, so the last range can never match, and surrogate halves
                    // fall outside the other ranges. Characters beyond the basic plane, such as
                    // emoji, are kept by the surrogate pair test below; a lone half is removed.
                    if ((ch == 0x9) || (ch == 0xA) || (ch == 0xD)
                        || ((ch >= 0x20) && (ch <= 0xD7FF))
                        || ((ch >= 0xE000) && (ch <= 0xFFFD))
                        || ((ch >= 0x10000) && (ch <= 0x10FFFF)))
                        textOut.Append(ch);
                    else if (char.IsSurrogatePair(textIn, i))
                        textOut.Append(textIn, i++, 2);
                }

                // The result is never longer than the input, and it keeps the input's character
                // order.
                return textOut.ToString();
            }
            catch (Exception ex)
            {
                // If the scan fails, the whole field becomes empty rather than keeping partly
                // stripped text.
                return string.Empty;
            }

        }

        public static string Replace_XML_String(string text)
        {
            // SecurityElement.Escape replaces <, >, &, the double quote and the apostrophe with
            // entities. For example "A & B's" becomes "A &amp; B&apos;s". That makes the result
            // usable both in element text and inside quoted attributes.
            return System.Security.SecurityElement.Escape(text);
        }

        /// <summary>
        /// Copies the first four characters, then puts "DEMO " in place of the next five source
        /// characters, then repeats with groups of three copied characters. Trace for
        /// "ABCDEFGHIJKLMN": A, B, C and D are copied; at index 4 the marker replaces E to I; J, K
        /// and L are copied; at index 12 the marker replaces M and N. The result is "ABCDDEMO
        /// JKLDEMO". Strings of four or fewer characters come back only trimmed. An empty string is
        /// returned unchanged, and a null argument throws at the Length check.
        /// </summary>
        public static string DEMO_VALIDATION(string Temp_String)
        {
            if (Temp_String.Length > 0)
            {
                // Counts the characters copied since the start or since the last marker.
                int __min_digit_cout = 0;      //Current Check Length
                string __min_digit_sec = Temp_String;     //Actual String
                string __min_complet_string = ""; //String Builder
                // Holds the one-character substring at the current index. It is read only when
                // that character is copied.
                string __temp_final_string = string.Empty;   //Actually get string
                for (int __abc = 0; __abc < Temp_String.Length; __abc++)
                {
                    __temp_final_string = __min_digit_sec.Substring(__abc, 1);  //Get Temp single String

                    // A count above three means four characters have gone by since the last reset,
                    // so the character at this index is not copied.
                    if (__min_digit_cout > 3)
                    {
                        __min_complet_string = __min_complet_string + "DEMO ";
                        // Adding 4 here, plus the loop's own increment, moves the index five
                        // places. So the current character and the four after it are all skipped,
                        // and the loop ends early if that runs past the end.
                        __abc = __abc + 4;
                        // The reset to 0 is followed at once by the increment below, leaving the
                        // count at 1. That is why only three characters are copied between later
                        // markers, against four before the first one.
                        __min_digit_cout = 0;
                    }
                    else
                    {
                        // The result is built by string concatenation, one character at a time.
                        __min_complet_string = __min_complet_string + __temp_final_string;

                    }
                    __min_digit_cout++;
                }


                // Trim removes the trailing space left by a final marker, such as "ABCDE" giving
                // "ABCDDEMO". It also removes any whitespace at the ends of the input.
                Temp_String = __min_complet_string.Trim();
            }

            return Temp_String;
        }


    }
}
