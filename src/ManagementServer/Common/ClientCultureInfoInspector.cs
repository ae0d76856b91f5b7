/*
 * Client-side WCF message inspector that stamps each outgoing request with three headers in the
 * empty namespace: the current thread's UI culture name, the username, and the password as given.
 * CultureInfoInspector reads these headers on the receiving side using the same key constants.
 * UpdateCredentials can replace the credentials after construction.
 */
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Threading;
using System.Security.Principal;
using System.Web.Security;
using ManagementServer.Encryption;

namespace ManagementServer.Common
{
    public class ClientCultureInfoInspector : IClientMessageInspector
    {
        public const string CultureKey = "culture";
        public const string UsernameKey = "username";
        public const string PasswordKey = "pwd";
        

        public ClientCultureInfoInspector(string username, string password)
        {
            UpdateCredentials(username, password);
        }

        private string Username { get; set; }

        private string Password { get; set; }

        public void UpdateCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        /// <summary>
        /// The UI culture is read at send time, so it follows the calling thread; null is returned
        /// because no correlation state is needed.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(MessageHeader.CreateHeader(CultureKey, string.Empty, Thread.CurrentThread.CurrentUICulture.Name));
            request.Headers.Add(MessageHeader.CreateHeader(UsernameKey, string.Empty, Username));
            request.Headers.Add(MessageHeader.CreateHeader(PasswordKey, string.Empty, Password));
            return null;
        }
    }
}
