namespace ManagementServer.Agent.Service.Client
{
    using System;
    using System.Reflection;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Lets a FaultException&lt;T&gt; thrown by a callback operation reach the server under Mono. Mono's
    /// dispatcher builds a fault from the ChannelDispatcher of the callback's DispatchRuntime, which a
    /// duplex client has not: the call ended in a NullReferenceException and no reply was sent. Here
    /// each callback operation sends the fault as its reply message. Mono's duplex channel builds its
    /// callback DispatchRuntime after the behaviours ran, so the operations are wrapped on the first
    /// request, before the server has the callback channel. Named in App.config ("callbackFaults").
    /// Under the .NET Framework it does nothing.
    /// </summary>
    public class CallbackFaultBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        private ClientRuntime clientRuntime;
        private IClientChannel clientChannel;

        public override Type BehaviorType
        {
            get { return typeof(CallbackFaultBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new CallbackFaultBehavior();
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            // Mono builds the channel factory from endpoint.Binding right after this: callbacks then run on
            // their own threads (see CallbackDispatchBindingElement.cs).
            if (Type.GetType("Mono.Runtime") != null)
            {
                var binding = new CustomBinding(endpoint.Binding);
                binding.Elements.Insert(0, new CallbackDispatchBindingElement(() => this.clientRuntime.CallbackDispatchRuntime, this.FaultClientChannel));
                endpoint.Binding = binding;
            }
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                this.clientRuntime = clientRuntime;
                clientRuntime.MessageInspectors.Add(new Inspector(this));
            }
        }

        /// <summary>
        /// Mono leaves the client channel Opened when its connection breaks; the .NET Framework faults it, and
        /// AgentServiceClientSingleton.Create builds a new client (and subscribes again) only for a faulted one.
        /// </summary>
        private void FaultClientChannel()
        {
            var communicationObject = this.clientChannel as CommunicationObject;
            if (communicationObject != null && communicationObject.State == CommunicationState.Opened)
            {
                typeof(CommunicationObject).GetMethod("Fault", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(communicationObject, null);
            }
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        private class Inspector : IClientMessageInspector
        {
            private readonly CallbackFaultBehavior behavior;

            public Inspector(CallbackFaultBehavior behavior)
            {
                this.behavior = behavior;
            }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                this.behavior.clientChannel = channel;
                DispatchRuntime dispatchRuntime = this.behavior.clientRuntime.CallbackDispatchRuntime;
                lock (dispatchRuntime)
                {
                    foreach (DispatchOperation operation in dispatchRuntime.Operations)
                    {
                        if (!(operation.Invoker is FaultInvoker))
                        {
                            operation.Invoker = new FaultInvoker(operation.Invoker);
                            operation.Formatter = new FaultFormatter(operation.Formatter, operation);
                        }
                    }
                }

                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
            }
        }

        private class FaultInvoker : IOperationInvoker
        {
            private readonly IOperationInvoker inner;

            public FaultInvoker(IOperationInvoker inner)
            {
                this.inner = inner;
            }

            public bool IsSynchronous
            {
                get { return this.inner.IsSynchronous; }
            }

            public object[] AllocateInputs()
            {
                return this.inner.AllocateInputs();
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                try
                {
                    return this.inner.Invoke(instance, inputs, out outputs);
                }
                catch (TargetInvocationException exception) when (exception.InnerException is FaultException && exception.InnerException.GetType().IsGenericType)
                {
                    // The fault becomes the result; FaultFormatter makes it the reply.
                    outputs = new object[0];
                    return exception.InnerException;
                }
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                return this.inner.InvokeBegin(instance, inputs, callback, state);
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                return this.inner.InvokeEnd(instance, out outputs, result);
            }
        }

        private class FaultFormatter : IDispatchMessageFormatter
        {
            private readonly IDispatchMessageFormatter inner;
            private readonly DispatchOperation operation;

            public FaultFormatter(IDispatchMessageFormatter inner, DispatchOperation operation)
            {
                this.inner = inner;
                this.operation = operation;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                this.inner.DeserializeRequest(message, parameters);
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                var faultException = result as FaultException;
                if (faultException == null)
                {
                    return this.inner.SerializeReply(messageVersion, parameters, result);
                }

                // Mono writes the code "Sender" without a namespace, which the server's binary reader
                // cannot read: the code goes in the SOAP 1.2 envelope's namespace.
                var code = new FaultCode(faultException.Code.Name, "http://www.w3.org/2003/05/soap-envelope");
                object detail = result.GetType().GetProperty("Detail").GetValue(result, null);
                MessageFault fault = MessageFault.CreateFault(code, faultException.Reason, detail);
                string action = this.operation.ReplyAction;
                foreach (FaultContractInfo faultContract in this.operation.FaultContractInfos)
                {
                    if (faultContract.Detail == detail.GetType())
                    {
                        action = faultContract.Action;
                    }
                }

                return Message.CreateMessage(messageVersion, fault, action);
            }
        }
    }
}
