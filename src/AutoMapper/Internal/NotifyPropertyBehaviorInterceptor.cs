/*
 * Lets a proxied object raise PropertyChanged. Subscribe and unsubscribe calls on the proxy's
 * event are redirected to this interceptor's own event. Every other call goes to the base
 * interceptor, and a notification follows when that call was a property setter. The proxy itself
 * is passed as the sender.
 */
namespace AutoMapper.Internal
{
    using System.ComponentModel;
    using Reflection;

    internal class NotifyPropertyBehaviorInterceptor : PropertyBehaviorInterceptor
    {
        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Methods

        public override void Intercept(Castle.Core.Interceptor.IInvocation info)
        {
            if (info.Method.Name == "add_PropertyChanged")
			{
				PropertyChanged += (PropertyChangedEventHandler)info.Arguments[0];
			}
			else if (info.Method.Name == "remove_PropertyChanged")
			{
				PropertyChanged -= (PropertyChangedEventHandler)info.Arguments[0];
			}
			else
			{
    			// The base handles the call first, so handlers run only after the set has been
    			// processed.
    			base.Intercept(info);

    			if (IsSetterCall(info))
    			{
    				OnPropertyChanged(info.Proxy, new PropertyChangedEventArgs(GetPropertyName(info)));
    			}
			}
        }
        #endregion

        #region Protected Methods
        protected virtual void OnPropertyChanged(object target, PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local keeps a handler that unsubscribes between the null
            // check and the call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(target, e);
            }
        }
        #endregion
    }
}
