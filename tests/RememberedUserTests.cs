/*
 * Checks that RememberedUser holds its password only as bytes that differ from the plain text, and
 * that a JSON round trip through DataContractJsonSerializer gives back the same address and
 * password.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Text;
using Xunit;

namespace Brironix.CloudFactory.Shared.GUI.Tests
{
    public class RememberedUserTests
    {
        /// <summary>
        /// The umlauts and the euro sign make the round trip fail if any step loses characters
        /// outside ASCII.
        /// </summary>
        const string PasswordText = "pässwörd €1";

        static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var character in text)
                secure.AppendChar(character);
            return secure;
        }

        static string Plain(SecureString secure)
        {
            // The SecureString is copied to unmanaged UTF-16 memory, which the finally block
            // zeroes before freeing, even if reading it throws.
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try { return Marshal.PtrToStringUni(pointer); }
            finally { Marshal.ZeroFreeGlobalAllocUnicode(pointer); }
        }

        [Fact]
        public void KeepsThePasswordEncrypted()
        {
            var user = new RememberedUser("someone@example.com", Secure(PasswordText));

            Assert.NotEmpty(user.Password);
            // Neither the raw UTF-8 bytes of the password nor any text containing it may be what
            // is stored.
            Assert.False(user.Password.SequenceEqual(Encoding.UTF8.GetBytes(PasswordText)));
            Assert.DoesNotContain(PasswordText, Encoding.UTF8.GetString(user.Password));
        }

        [Fact]
        public void GivesThePasswordBackWholeAfterAStoreRoundTrip()
        {
            var serializer = new DataContractJsonSerializer(typeof(RememberedUser));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new RememberedUser("someone@example.com", Secure(PasswordText)));
            // Rewinds so that ReadObject starts at the JSON just written.
            stream.Position = 0;

            var loaded = (RememberedUser) serializer.ReadObject(stream);

            Assert.Equal("someone@example.com", loaded.EmailAddress);
            Assert.Equal(PasswordText, Plain(loaded.SecurePassword()));
        }
    }
}
