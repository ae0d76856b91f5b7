// Stand-in for the management server, a server that commands other machines: how it answers the
// agent with a typed fault under Mono. Mono gives a FaultException<T> the action of its fault
// contract, which the agent's duplex channel does not take for a reply: it throws the fault on its
// receive thread and the call times out. Mono also writes the code "Sender" without a namespace,
// which the agent's binary (net.tcp) reader cannot read. Here a FaultException<T> answers with the
// action of the request, as Mono's other faults do, and with its code in the SOAP 1.2 envelope's
// namespace; the agent finds the detail type by the detail itself.

namespace ManagementServer.Stub
{
    using System;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    public class FaultReplyBehavior : IServiceBehavior, IErrorHandler
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                channelDispatcher.ErrorHandlers.Add(this);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var faultException = error as FaultException;
            if (faultException == null || !error.GetType().IsGenericType)
            {
                return;
            }

            var code = new FaultCode(faultException.Code.Name, "http://www.w3.org/2003/05/soap-envelope");
            object detail = error.GetType().GetProperty("Detail").GetValue(error, null);
            MessageFault messageFault = MessageFault.CreateFault(code, faultException.Reason, detail);
            fault = Message.CreateMessage(version, messageFault, OperationContext.Current.IncomingMessageHeaders.Action);
        }
    }
}
