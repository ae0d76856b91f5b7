/*
 * Client-side WCF endpoint behavior that attaches a ClientCultureInfoInspector to outgoing calls.
 * The password is encrypted with EncryptionUtility once, in the constructor, and the inspector
 * then adds culture, username and encrypted password headers to each request. Applying the
 * behavior to a service dispatcher throws.
 */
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
        private readonly ClientCultureInfoInspector inspector;
        private string Username { get; set; }
        private string Password { get; set; }

        public ClientCultureInfoBehavior(string username, string password)
        {
            Username = username;
            Password = password;
            inspector = new ClientCultureInfoInspector(Username, EncryptionUtility.Encrypt(Password));
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// The same inspector instance is added on every call, so all endpoints using this behavior
        /// send the same credentials.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(inspector);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            throw new NotImplementedException("Behavior not available for dispatcher!");
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
