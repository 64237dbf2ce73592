using System;
using System.IO;

namespace Vcard
{
    class IMAGE
    {
        /// <summary>
        /// Gives the whole content of the file at the path as Base64 text, ready to be embedded in
        /// a contact file in place of the path.
        /// </summary>
        public static string EncodeWithString(string path)
        {
            return Convert.ToBase64String(File.ReadAllBytes(path));
        }
    }
}
