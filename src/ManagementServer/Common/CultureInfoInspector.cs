/*
 * Message inspector for both ends of a WCF call. On the service side it reads the culture,
 * username and password headers written by ClientCultureInfoInspector and sets the thread's UI
 * culture. It then sets Thread.CurrentPrincipal to a GenericPrincipal carrying the user's roles
 * when Membership accepts the decrypted password, or to null otherwise. On the client side it adds
 * only the culture header.
 */
using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Globalization;
using System.Threading;
using System.Web.Security;
using System.Security.Principal;
using ManagementServer.Encryption;

namespace ManagementServer.Common
{
    public class CultureInfoInspector : IDispatchMessageInspector, IClientMessageInspector
    {
		/// <summary>
		/// A missing culture header leaves the thread's UI culture as it is, while an unknown
		/// culture name makes the CultureInfo constructor throw.
		/// </summary>
		public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
		{
			string username = null;
			string pwd = null;

			int cultureIndex = request.Headers.FindHeader(ClientCultureInfoInspector.CultureKey, string.Empty);
			if (cultureIndex != -1)
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(request.Headers.GetHeader<string>(cultureIndex));
			}

			int usernameKeyIndex = request.Headers.FindHeader(ClientCultureInfoInspector.UsernameKey, String.Empty);
			if (usernameKeyIndex != -1)
			{
				username = request.Headers.GetHeader<string>(usernameKeyIndex);
			}

			int pwdKeyIndex = request.Headers.FindHeader(ClientCultureInfoInspector.PasswordKey, String.Empty);
			if (pwdKeyIndex != -1)
			{
				pwd = request.Headers.GetHeader<string>(pwdKeyIndex);
			}

			// Both headers must be present and non-empty; in every other case the principal is
			// cleared, so no identity from an earlier request on this thread remains.
			if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(pwd))
			{
				if (Membership.ValidateUser(username, EncryptionUtility.Decrypt(pwd)))
				{
					IIdentity identity = new GenericIdentity(username, Roles.Provider.Name);
					string[] roles = Roles.GetRolesForUser(username);
					Thread.CurrentPrincipal = new GenericPrincipal(identity, roles);
				}
				else
				{
					Thread.CurrentPrincipal = null;
				}
			}
			else
			{
				Thread.CurrentPrincipal = null;
			}


			return null;
		}

		public void BeforeSendReply(ref Message reply, object correlationState)
		{
		}

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            request.Headers.Add(MessageHeader.CreateHeader(ClientCultureInfoInspector.CultureKey, string.Empty, Thread.CurrentThread.CurrentUICulture.Name));
            return null;
        }
    }
}
