// Works around Mono's single-threaded callback dispatch. Mono's duplex client reads its session channel on
// one thread and runs each callback request on that same thread, so a callback that calls the server
// (HandleBackupPoliciesChanged, StopJob, ...) waits for a reply nobody reads and times out. Here the
// channel hands each callback request to Mono's own callback dispatcher on a thread-pool thread, as
// ConcurrencyMode.Multiple does under the .NET Framework, and Mono's loop goes on reading the replies.
// CallbackFaultBehavior puts it in front of the endpoint's binding under Mono only.

namespace ManagementServer.Agent.Service.Client
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;
    using System.Threading;

    /// <summary>
    /// Binding element that inserts Factory and Channel above the inner duplex session transport,
    /// handing the two delegates down to every channel it creates.
    /// </summary>
    public class CallbackDispatchBindingElement : BindingElement
    {
        // Mono's internal InputOrReplyRequestProcessor(DispatchRuntime, IChannel), which its loop runs inline.
        private static readonly Type ProcessorType = typeof(DispatchRuntime).Assembly.GetType("System.ServiceModel.Dispatcher.InputOrReplyRequestProcessor");

        /// <summary>
        /// Called once per received message rather than read once, so each message is checked
        /// against the dispatcher in use at that moment; TryReceive reads Operations off the
        /// result, so it must return a dispatcher by the time messages arrive.
        /// </summary>
        private readonly Func<DispatchRuntime> callbackDispatchRuntime;
        /// <summary>
        /// Invoked on the reading thread when the inner channel's read ends early or throws while
        /// this channel is still Opened, just before TryReceive returns false or rethrows.
        /// </summary>
        private readonly Action connectionBroken;

        public CallbackDispatchBindingElement(Func<DispatchRuntime> callbackDispatchRuntime, Action connectionBroken)
        {
            this.callbackDispatchRuntime = callbackDispatchRuntime;
            this.connectionBroken = connectionBroken;
        }

        /// <summary>
        /// The copy shares the same delegates, so every clone dispatches to the same runtime and
        /// reports breaks to the same handler.
        /// </summary>
        public override BindingElement Clone()
        {
            return new CallbackDispatchBindingElement(this.callbackDispatchRuntime, this.connectionBroken);
        }

        /// <summary>
        /// Adds no properties of its own; every query goes to the element below.
        /// </summary>
        public override T GetProperty<T>(BindingContext context)
        {
            return context.GetInnerProperty<T>();
        }

        public override bool CanBuildChannelFactory<TChannel>(BindingContext context)
        {
            // Only duplex session channels are wrapped, and only when the element below can build
            // them.
            return typeof(TChannel) == typeof(IDuplexSessionChannel) && context.CanBuildInnerChannelFactory<TChannel>();
        }

        public override IChannelFactory<TChannel> BuildChannelFactory<TChannel>(BindingContext context)
        {
            // Always builds the inner factory as IDuplexSessionChannel and casts; this matches
            // because CanBuildChannelFactory accepts no other TChannel.
            return (IChannelFactory<TChannel>)new Factory(context.BuildInnerChannelFactory<IDuplexSessionChannel>(), this.callbackDispatchRuntime, this.connectionBroken);
        }

        private class Factory : ChannelFactoryBase<IDuplexSessionChannel>
        {
            private readonly IChannelFactory<IDuplexSessionChannel> inner;
            private readonly Func<DispatchRuntime> callbackDispatchRuntime;
            private readonly Action connectionBroken;

            public Factory(IChannelFactory<IDuplexSessionChannel> inner, Func<DispatchRuntime> callbackDispatchRuntime, Action connectionBroken)
            {
                this.inner = inner;
                this.callbackDispatchRuntime = callbackDispatchRuntime;
                this.connectionBroken = connectionBroken;
            }

            public override T GetProperty<T>()
            {
                // Inner properties win; the base is asked only when the inner factory returns
                // null.
                return this.inner.GetProperty<T>() ?? base.GetProperty<T>();
            }

            protected override IDuplexSessionChannel OnCreateChannel(EndpointAddress address, Uri via)
            {
                // Each wrapper owns one fresh inner channel for the same address and via, and gets
                // this factory as its manager.
                return new Channel(this, this.inner.CreateChannel(address, via), this.callbackDispatchRuntime, this.connectionBroken);
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                this.inner.Open(timeout);
            }

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                this.inner.EndOpen(result);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                // The wrapper's own close runs before the inner factory is closed; OnAbort keeps
                // the same order.
                base.OnClose(timeout);
                this.inner.Close(timeout);
            }

            protected override void OnAbort()
            {
                base.OnAbort();
                this.inner.Abort();
            }
        }

        /// <summary>
        /// Forwards almost every member to the inner channel. TryReceive diverts callback requests,
        /// and the synchronous Send is serialized.
        /// </summary>
        private class Channel : ChannelBase, IDuplexSessionChannel
        {
            private readonly IDuplexSessionChannel inner;
            private readonly Func<DispatchRuntime> callbackDispatchRuntime;
            private readonly Action connectionBroken;
            /// <summary>
            /// Taken only by Send(Message, TimeSpan), which the one-argument Send also goes
            /// through.
            /// </summary>
            private readonly object sendGate = new object();

            public Channel(ChannelManagerBase manager, IDuplexSessionChannel inner, Func<DispatchRuntime> callbackDispatchRuntime, Action connectionBroken)
                : base(manager)
            {
                this.inner = inner;
                this.callbackDispatchRuntime = callbackDispatchRuntime;
                this.connectionBroken = connectionBroken;
            }

            public IDuplexSession Session
            {
                get { return this.inner.Session; }
            }

            public EndpointAddress LocalAddress
            {
                get { return this.inner.LocalAddress; }
            }

            public EndpointAddress RemoteAddress
            {
                get { return this.inner.RemoteAddress; }
            }

            public Uri Via
            {
                get { return this.inner.Via; }
            }

            public override T GetProperty<T>()
            {
                // Same precedence as the factory: inner first, base only on null.
                return this.inner.GetProperty<T>() ?? base.GetProperty<T>();
            }

            public bool TryReceive(TimeSpan timeout, out Message message)
            {
                // Mono's loop reads with TryReceive only; on false it reads again. A connection the server
                // closed (the read then ends before its timeout, or throws) faults the client channel, as the
                // .NET Framework does.
                DateTime start = DateTime.UtcNow;
                // Example with a 10 s timeout: if the inner read returns false after 2 s while
                // Opened, the connection is reported broken. If it returns false after the full 10
                // s, it is an ordinary idle timeout and false is returned silently.
                try
                {
                    if (!this.inner.TryReceive(timeout, out message) || message == null)
                    {
                        // The State check keeps a close or abort started on this side from being
                        // reported as a broken connection.
                        if (DateTime.UtcNow - start < timeout && this.State == CommunicationState.Opened)
                        {
                            this.connectionBroken();
                        }

                        return false;
                    }
                }
                catch (Exception) when (this.State == CommunicationState.Opened)
                {
                    // The exception filter means errors thrown after this channel has left Opened
                    // propagate without the break handler; either way the exception is rethrown
                    // unchanged.
                    this.connectionBroken();
                    throw;
                }

                DispatchRuntime dispatchRuntime = this.callbackDispatchRuntime();
                string action = message.Headers.Action;
                // A message whose action matches no callback operation, such as a reply to the
                // agent's own call, goes back to Mono's loop with true, so the loop handles it as
                // usual.
                if (!dispatchRuntime.Operations.Any(operation => operation.Action == action))
                {
                    return true;
                }

                // Copied to a local first because a lambda cannot capture an out parameter; the
                // caller then sees null together with false.
                Message request = message;
                message = null;
                // The work item runs while the loop goes on to its next TryReceive, so a callback
                // waiting on a server reply can get it; several callbacks may run at the same
                // time.
                ThreadPool.QueueUserWorkItem(state => this.Dispatch(dispatchRuntime, request));
                return false;
            }

            private void Dispatch(DispatchRuntime dispatchRuntime, Message request)
            {
                try
                {
                    // A new processor per request, given this wrapper rather than the inner
                    // channel as its channel, so anything it sends on that channel goes through
                    // Send and sendGate.
                    object processor = Activator.CreateInstance(ProcessorType, dispatchRuntime, this);
                    // Invoked by name through reflection; an exception from ProcessInput arrives
                    // wrapped in TargetInvocationException and is caught below, so nothing escapes
                    // the thread-pool thread.
                    ProcessorType.GetMethod("ProcessInput").Invoke(processor, new object[] { request });
                }
                catch (Exception exception)
                {
                    // Mono's loop writes it to the console too.
                    Console.WriteLine(exception);
                }
            }

            public IAsyncResult BeginTryReceive(TimeSpan timeout, AsyncCallback callback, object state)
            {
                // The asynchronous and blocking receive members pass straight through, with no
                // callback diversion or break detection.
                return this.inner.BeginTryReceive(timeout, callback, state);
            }

            public bool EndTryReceive(IAsyncResult result, out Message message)
            {
                return this.inner.EndTryReceive(result, out message);
            }

            public Message Receive()
            {
                return this.inner.Receive();
            }

            public Message Receive(TimeSpan timeout)
            {
                return this.inner.Receive(timeout);
            }

            public IAsyncResult BeginReceive(AsyncCallback callback, object state)
            {
                return this.inner.BeginReceive(callback, state);
            }

            public IAsyncResult BeginReceive(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginReceive(timeout, callback, state);
            }

            public Message EndReceive(IAsyncResult result)
            {
                return this.inner.EndReceive(result);
            }

            public bool WaitForMessage(TimeSpan timeout)
            {
                return this.inner.WaitForMessage(timeout);
            }

            public IAsyncResult BeginWaitForMessage(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginWaitForMessage(timeout, callback, state);
            }

            public bool EndWaitForMessage(IAsyncResult result)
            {
                return this.inner.EndWaitForMessage(result);
            }

            public void Send(Message message)
            {
                // Uses the channel's default send timeout and goes through the locked overload.
                this.Send(message, this.DefaultSendTimeout);
            }

            public void Send(Message message, TimeSpan timeout)
            {
                // Replies from callback threads and the agent's own calls must not interleave on the socket.
                lock (this.sendGate)
                {
                    this.inner.Send(message, timeout);
                }
            }

            public IAsyncResult BeginSend(Message message, AsyncCallback callback, object state)
            {
                // The asynchronous send members go straight to the inner channel without taking
                // sendGate.
                return this.inner.BeginSend(message, callback, state);
            }

            public IAsyncResult BeginSend(Message message, TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginSend(message, timeout, callback, state);
            }

            public void EndSend(IAsyncResult result)
            {
                this.inner.EndSend(result);
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                // The wrapper's open and close drive the inner channel, so this channel's State
                // follows a successful open or close of the socket beneath.
                this.inner.Open(timeout);
            }

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginOpen(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                this.inner.EndOpen(result);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                // After a close this channel is no longer Opened, so a read that then ends early
                // is not reported as a broken connection.
                this.inner.Close(timeout);
            }

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginClose(timeout, callback, state);
            }

            protected override void OnEndClose(IAsyncResult result)
            {
                this.inner.EndClose(result);
            }

            protected override void OnAbort()
            {
                // Aborting tears down the inner channel. Like close, it takes the channel out of
                // Opened, so TryReceive stops calling the break handler.
                this.inner.Abort();
            }
        }
    }
}
