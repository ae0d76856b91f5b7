using System;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using ManagementServer.Encryption;

namespace ManagementServer.Common
{
    /// <summary>
    /// Each behavior instance has its own inspector, with the credentials given to its
    /// constructor.
    /// </summary>
    public class ClientCultureInfoBehavior : IEndpointBehavior
    {
        private ClientCultureInfoInspector inspector;
        private string Username { get; set; }
        private string Password { get; set; }

        public ClientCultureInfoBehavior(string username, string password)
        {
            Username = username;
            Password = password;
            // Only the encrypted password is handed to the inspector and sent in the headers.
            var encryptedPassword = EncryptionUtility.Encrypt(Password);
            if (inspector == null)
            {
                inspector = new ClientCultureInfoInspector(Username, encryptedPassword);
            }
            else
            {
                inspector.UpdateCredentials(Username, encryptedPassword);
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Client-only behavior; attaching it to a service endpoint throws.
            throw new NotImplementedException("Behavior not available for dispatcher!");
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
