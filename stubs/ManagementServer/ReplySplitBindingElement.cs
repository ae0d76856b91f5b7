// Stand-in for the management server, a server that commands other machines: the channel layer that
// lets it call the agent back under Mono. Mono's host sends a callback request and then reads the
// reply with Receive on the same session channel its dispatcher reads with TryReceive, so the
// dispatcher took the reply ("DispatchOperation '*' ... requires Invoker") and the call timed out.
// Here one thread reads each channel: replies go to Receive, everything else to TryReceive.

namespace ManagementServer.Stub
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;

    public class ReplySplitBindingElement : BindingElement
    {
        public override BindingElement Clone()
        {
            return new ReplySplitBindingElement();
        }

        public override T GetProperty<T>(BindingContext context)
        {
            return context.GetInnerProperty<T>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            return typeof(TChannel) == typeof(IDuplexSessionChannel) && context.CanBuildInnerChannelListener<TChannel>();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            return (IChannelListener<TChannel>)new Listener(context.BuildInnerChannelListener<IDuplexSessionChannel>());
        }

        private class Listener : ChannelListenerBase<IDuplexSessionChannel>
        {
            private readonly IChannelListener<IDuplexSessionChannel> inner;

            public Listener(IChannelListener<IDuplexSessionChannel> inner)
            {
                this.inner = inner;
            }

            public override Uri Uri
            {
                get { return this.inner.Uri; }
            }

            public override T GetProperty<T>()
            {
                return this.inner.GetProperty<T>() ?? base.GetProperty<T>();
            }

            private IDuplexSessionChannel Wrap(IDuplexSessionChannel channel)
            {
                return channel == null ? null : new Channel(this, channel);
            }

            protected override IDuplexSessionChannel OnAcceptChannel(TimeSpan timeout)
            {
                return this.Wrap(this.inner.AcceptChannel(timeout));
            }

            protected override IAsyncResult OnBeginAcceptChannel(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginAcceptChannel(timeout, callback, state);
            }

            protected override IDuplexSessionChannel OnEndAcceptChannel(IAsyncResult result)
            {
                return this.Wrap(this.inner.EndAcceptChannel(result));
            }

            protected override bool OnWaitForChannel(TimeSpan timeout)
            {
                return this.inner.WaitForChannel(timeout);
            }

            protected override IAsyncResult OnBeginWaitForChannel(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.inner.BeginWaitForChannel(timeout, callback, state);
            }

            protected override bool OnEndWaitForChannel(IAsyncResult result)
            {
                return this.inner.EndWaitForChannel(result);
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
                this.inner.Abort();
            }
        }

        private class Channel : ChannelBase, IDuplexSessionChannel
        {
            private delegate bool TryReceiveHandler(TimeSpan timeout, out Message message);

            private readonly IDuplexSessionChannel inner;
            private readonly object gate = new object();
            private readonly object sendGate = new object();
            private readonly Queue<Message> requests = new Queue<Message>();
            private readonly Queue<Message> replies = new Queue<Message>();
            private bool ended;
            private string requestAction;

            private readonly Action<TimeSpan> open;
            private readonly Action<TimeSpan> close;
            private readonly Action<Message, TimeSpan> send;
            private readonly Func<TimeSpan, Message> receive;
            private readonly TryReceiveHandler tryReceive;
            private readonly Func<TimeSpan, bool> waitForMessage;

            public Channel(ChannelManagerBase manager, IDuplexSessionChannel inner)
                : base(manager)
            {
                this.inner = inner;
                this.open = this.OnOpen;
                this.close = this.OnClose;
                this.send = this.Send;
                this.receive = this.Receive;
                this.tryReceive = this.TryReceive;
                this.waitForMessage = this.WaitForMessage;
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
                return this.inner.GetProperty<T>() ?? base.GetProperty<T>();
            }

            private void Pump()
            {
                try
                {
                    Message message;
                    // 24 days, the longest socket timeout.
                    while (this.inner.TryReceive(TimeSpan.FromDays(24), out message))
                    {
                        lock (this.gate)
                        {
                            // The agent never sends a fault but as the answer to a callback.
                            bool reply = message.Headers.RelatesTo != null || message.IsFault;
                            (reply ? this.replies : this.requests).Enqueue(message);
                            Monitor.PulseAll(this.gate);
                        }
                    }
                }
                catch (Exception)
                {
                    // The session is over; the waiting readers see that below.
                }

                lock (this.gate)
                {
                    this.ended = true;
                    Monitor.PulseAll(this.gate);
                }
            }

            private bool Take(Queue<Message> queue, TimeSpan timeout, bool dequeue, out Message message)
            {
                message = null;
                bool infinite = timeout >= TimeSpan.FromDays(24);
                DateTime end = infinite ? DateTime.MaxValue : DateTime.UtcNow + timeout;
                lock (this.gate)
                {
                    while (queue.Count == 0 && !this.ended)
                    {
                        TimeSpan left = infinite ? Timeout.InfiniteTimeSpan : end - DateTime.UtcNow;
                        if ((!infinite && left <= TimeSpan.Zero) || !Monitor.Wait(this.gate, left))
                        {
                            return false;
                        }
                    }

                    // At the end of the session the message stays null.
                    if (queue.Count > 0)
                    {
                        message = dequeue ? queue.Dequeue() : queue.Peek();
                    }

                    return true;
                }
            }

            public Message Receive()
            {
                return this.Receive(this.DefaultReceiveTimeout);
            }

            public Message Receive(TimeSpan timeout)
            {
                // Only a callback waiting for its reply reads with Receive. The late reply to an
                // earlier callback that timed out has another action, and is dropped.
                DateTime end = timeout >= TimeSpan.FromDays(24) ? DateTime.MaxValue : DateTime.UtcNow + timeout;
                Message message;
                do
                {
                    if (!this.Take(this.replies, end == DateTime.MaxValue ? timeout : end - DateTime.UtcNow, true, out message))
                    {
                        throw new TimeoutException();
                    }

                    if (message == null)
                    {
                        throw new CommunicationException("The session with the agent has ended.");
                    }
                }
                while (!(message.Headers.Action ?? string.Empty).StartsWith(this.requestAction ?? string.Empty, StringComparison.Ordinal));

                return message;
            }

            public IAsyncResult BeginReceive(AsyncCallback callback, object state)
            {
                return this.receive.BeginInvoke(this.DefaultReceiveTimeout, callback, state);
            }

            public IAsyncResult BeginReceive(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.receive.BeginInvoke(timeout, callback, state);
            }

            public Message EndReceive(IAsyncResult result)
            {
                return this.receive.EndInvoke(result);
            }

            public bool TryReceive(TimeSpan timeout, out Message message)
            {
                // The dispatcher reads with TryReceive. At the end of the session it gets false.
                return this.Take(this.requests, timeout, true, out message) && message != null;
            }

            public IAsyncResult BeginTryReceive(TimeSpan timeout, AsyncCallback callback, object state)
            {
                Message message;
                return this.tryReceive.BeginInvoke(timeout, out message, callback, state);
            }

            public bool EndTryReceive(IAsyncResult result, out Message message)
            {
                return this.tryReceive.EndInvoke(out message, result);
            }

            public bool WaitForMessage(TimeSpan timeout)
            {
                Message message;
                return this.Take(this.requests, timeout, false, out message) && message != null;
            }

            public IAsyncResult BeginWaitForMessage(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.waitForMessage.BeginInvoke(timeout, callback, state);
            }

            public bool EndWaitForMessage(IAsyncResult result)
            {
                return this.waitForMessage.EndInvoke(result);
            }

            public void Send(Message message)
            {
                this.Send(message, this.DefaultSendTimeout);
            }

            public void Send(Message message, TimeSpan timeout)
            {
                // A callback request and a reply to the agent must not interleave on the socket.
                lock (this.sendGate)
                {
                    if (message.Headers.RelatesTo == null && !message.IsFault)
                    {
                        // A callback request: its reply (or fault) action starts with its action.
                        lock (this.gate)
                        {
                            this.replies.Clear();
                            this.requestAction = message.Headers.Action;
                        }
                    }

                    this.inner.Send(message, timeout);
                }
            }

            public IAsyncResult BeginSend(Message message, AsyncCallback callback, object state)
            {
                return this.send.BeginInvoke(message, this.DefaultSendTimeout, callback, state);
            }

            public IAsyncResult BeginSend(Message message, TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.send.BeginInvoke(message, timeout, callback, state);
            }

            public void EndSend(IAsyncResult result)
            {
                this.send.EndInvoke(result);
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                this.inner.Open(timeout);
                new Thread(this.Pump) { IsBackground = true }.Start();
            }

            protected override IAsyncResult OnBeginOpen(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.open.BeginInvoke(timeout, callback, state);
            }

            protected override void OnEndOpen(IAsyncResult result)
            {
                this.open.EndInvoke(result);
            }

            protected override void OnClose(TimeSpan timeout)
            {
                this.inner.Close(timeout);
            }

            protected override IAsyncResult OnBeginClose(TimeSpan timeout, AsyncCallback callback, object state)
            {
                return this.close.BeginInvoke(timeout, callback, state);
            }

            protected override void OnEndClose(IAsyncResult result)
            {
                this.close.EndInvoke(result);
            }

            protected override void OnAbort()
            {
                this.inner.Abort();
            }
        }
    }
}
