/*
 * Request body carrying the address for a password reset request.
 */
using System.Runtime.Serialization;

namespace Brironix.CloudFactory.Shared.GUI
{
    [DataContract]
    internal class APIForgotPasswordRequest
    {
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
    }
}
