/*
 * Builds one contact row into a Windows contact twice: as XML text through
 * Add_Window_Contact_Normal_Mode.GetWindowsContact and as a Contact object through
 * Add_Windows_Contact.GetWindowsContact. The XML is saved to a .contact file in the working
 * directory, and a few fields of the object are printed. Both calls get the same 34 cells in the
 * same order, false for the first flag and false with an empty image path, so no photo is added.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Communications.Contacts;

namespace Vcard
{
    class Program
    {
        static void Main()
        {
            // One row of cells: names, work, e-mails, home and work addresses, phones, web sites,
            // note, gender, birthday, anniversary, spouse, and no photo.
            StringBuilder xml = Add_Window_Contact_Normal_Mode.GetWindowsContact(false, "Anna", "Maria", "Schmidt", "Dr.", "Anni", "Engineer", "Research", "Muster & Co",
                "anna@example.com", "anna.home@example.com", "Hauptstr. 1", "Berlin",
                "BE", "10115", "Germany", "030 1234", "030 1235", "0170 1234",
                "http://anna.example.com", "Werkstr. 9", "Potsdam", "BB", "14467", "Germany", "0331 5678",
                "0331 5679", "0331 5670", "http://muster.example.com", "Room 12", "Met at the fair", "F", "3/7/1985", "6/21/2010", "Jonas Schmidt", false, "");

            // The arguments match the XML call one for one, so the printed fields come from the
            // same row the file was written from.
            Contact contact = Add_Windows_Contact.GetWindowsContact(false, "Anna", "Maria", "Schmidt", "Dr.", "Anni", "Engineer", "Research",
                "Muster & Co", "anna@example.com", "anna.home@example.com", "Hauptstr. 1", "Berlin", "BE",
                "10115", "Germany", "030 1234", "030 1235", "0170 1234", "http://anna.example.com",
                "Werkstr. 9", "Potsdam", "BB", "14467", "Germany", "0331 5678", "0331 5679", "0331 5670",
                "http://muster.example.com", "Room 12", "Met at the fair", "F", "3/7/1985", "6/21/2010", "Jonas Schmidt",
                false, "");

            // The XML declaration names utf-8, so the file is written in that encoding.
            string path = Path.GetFullPath("Vcard.Example.contact");
            // WriteAllText replaces any earlier file at this path.
            File.WriteAllText(path, xml.ToString(), Encoding.UTF8);
            Console.WriteLine("Contact file: " + path);

            // Fields are read through label keys, so each look-up depends on the row filling that
            // field. The blank-row test shows that empty cells leave such entries null.
            Console.WriteLine("Name: " + contact.Names["Personal"].FormattedName);
            Console.WriteLine("E-mail: " + contact.EmailAddresses["Preferred"].Address);
            Console.WriteLine("Home phone: " + contact.PhoneNumbers["Personal", "Voice"].Number);
            Console.WriteLine("Gender: " + contact.Gender);
            // With the first flag false, the date-only cell "3/7/1985" is the form that yields a
            // birthday. The tests show that a cell with a time of day yields none in this mode.
            Console.WriteLine("Birthday: " + contact.Dates["wab:Birthday"]);
        }
    }
}
