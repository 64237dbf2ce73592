// Stand-in for the Windows Contacts managed library (Microsoft.Communications.Contacts), a
// wrapper of the Windows contact store that no package registry serves. It is not that library:
// it holds only the members that src/Add_Windows_Contact.cs calls, keeps in memory what a caller
// sets, and gives it back by the same labels. Nothing is written to a contact store.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Communications.Contacts
{
    /// <summary>
    /// Keeps a contact in memory. Contact creates one LabeledCollection for each kind of field, and
    /// each collection stores values in a dictionary keyed by its labels joined with a newline.
    /// Reading with the same labels in the same order returns what was set, while another order,
    /// such as Voice then Business, is a different key and gives default(T). Setting the same
    /// labels twice keeps the later value. The value classes only hold their constructor arguments,
    /// and nothing is written anywhere beyond these objects.
    /// </summary>
    public enum ContactTypes
    {
        Contact
    }

    // Unknown comes first, so a contact whose gender was never set reads back Unknown.
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// Values stored under one or more labels, such as ["Personal"] or ["Business","Voice"]. A label
    /// set that was never assigned gives default(T).
    /// </summary>
    public class LabeledCollection<T>
    {
        private readonly Dictionary<string, T> m_xItems = new Dictionary<string, T>();

        public T this[params string[] labels]
        {
            get
            {
                T value;
                m_xItems.TryGetValue(string.Join("\n", labels), out value);
                return value;
            }
            set
            {
                m_xItems[string.Join("\n", labels)] = value;
            }
        }
    }

    public class Contact
    {
        // ContactTypes has one member, so the type needs no keeping.
        public Contact(ContactTypes type)
        {
            Names = new LabeledCollection<Name>();
            Positions = new LabeledCollection<Position>();
            EmailAddresses = new LabeledCollection<EmailAddress>();
            Addresses = new LabeledCollection<PhysicalAddress>();
            Urls = new LabeledCollection<Uri>();
            PhoneNumbers = new LabeledCollection<PhoneNumber>();
            Dates = new LabeledCollection<DateTime?>();
            People = new LabeledCollection<string>();
            Photos = new LabeledCollection<Photo>();
        }

        public LabeledCollection<Name> Names { get; private set; }
        public LabeledCollection<Position> Positions { get; private set; }
        public LabeledCollection<EmailAddress> EmailAddresses { get; private set; }
        public LabeledCollection<PhysicalAddress> Addresses { get; private set; }
        public LabeledCollection<Uri> Urls { get; private set; }
        public LabeledCollection<PhoneNumber> PhoneNumbers { get; private set; }
        public LabeledCollection<DateTime?> Dates { get; private set; }
        public LabeledCollection<string> People { get; private set; }
        public LabeledCollection<Photo> Photos { get; private set; }
        public string Notes { get; set; }
        public Gender Gender { get; set; }
    }

    public class Name
    {
        public Name(string formattedName, string phonetic, string prefix, string personalTitle, string givenName, string middleName, string familyName, string generation, string suffix, string nickname)
        {
            FormattedName = formattedName;
            Phonetic = phonetic;
            Prefix = prefix;
            PersonalTitle = personalTitle;
            GivenName = givenName;
            MiddleName = middleName;
            FamilyName = familyName;
            Generation = generation;
            Suffix = suffix;
            Nickname = nickname;
        }

        public string FormattedName { get; private set; }
        public string Phonetic { get; private set; }
        public string Prefix { get; private set; }
        public string PersonalTitle { get; private set; }
        public string GivenName { get; private set; }
        public string MiddleName { get; private set; }
        public string FamilyName { get; private set; }
        public string Generation { get; private set; }
        public string Suffix { get; private set; }
        public string Nickname { get; private set; }
    }

    public class Position
    {
        public Position(string organization, string profession, string company, string department, string office, string jobTitle, string role)
        {
            Organization = organization;
            Profession = profession;
            Company = company;
            Department = department;
            Office = office;
            JobTitle = jobTitle;
            Role = role;
        }

        public string Organization { get; private set; }
        public string Profession { get; private set; }
        public string Company { get; private set; }
        public string Department { get; private set; }
        public string Office { get; private set; }
        public string JobTitle { get; private set; }
        public string Role { get; private set; }
    }

    public class EmailAddress
    {
        public EmailAddress(string address) : this(address, null)
        {
        }

        public EmailAddress(string address, string type)
        {
            Address = address;
            Type = type;
        }

        public string Address { get; private set; }
        public string Type { get; private set; }
    }

    public class PhysicalAddress
    {
        public PhysicalAddress(string poBox, string street, string locality, string region, string postalCode, string country, string extendedAddress, string label)
        {
            POBox = poBox;
            Street = street;
            Locality = locality;
            Region = region;
            PostalCode = postalCode;
            Country = country;
            ExtendedAddress = extendedAddress;
            Label = label;
        }

        public string POBox { get; private set; }
        public string Street { get; private set; }
        public string Locality { get; private set; }
        public string Region { get; private set; }
        public string PostalCode { get; private set; }
        public string Country { get; private set; }
        public string ExtendedAddress { get; private set; }
        public string Label { get; private set; }
    }

    public class PhoneNumber
    {
        public PhoneNumber(string number)
        {
            Number = number;
        }

        public string Number { get; private set; }
    }

    /// <summary>
    /// A photo is either linked by Url or held as a Value stream of the given content type.
    /// </summary>
    public class Photo
    {
        public Photo(Uri url)
        {
            Url = url;
        }

        public Photo(Stream value, string contentType)
        {
            Value = value;
            ContentType = contentType;
        }

        public Uri Url { get; private set; }
        public Stream Value { get; private set; }
        public string ContentType { get; private set; }
    }
}
