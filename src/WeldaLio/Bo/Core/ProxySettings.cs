/*
 * Holds the user's proxy choice and turns it into an IWebProxy for web requests. NoProxy yields
 * null, IeProxy returns the system proxy, and any other type builds a WebProxy from Host. Clone
 * copies every setting and gives the copy its own Host, so editing the copy's address or port
 * leaves the original unchanged.
 */
using System;
using System.Net;
using WeldaLio.Constants;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class ProxySettings
    {
        #region Constructors

        public ProxySettings()
        {
            ProxyType = ProxyType.NoProxy;
            Host = new ProxyHost();
        }

        #endregion

        public ProxyHost Host { get; set; }
        public ProxyType ProxyType { get; set; }

        public bool UseAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Gets the appropriate Proxy (import WebProxy class).
        /// </summary>
        public IWebProxy ToWebProxy()
        {
            // No proxy
            if (ProxyType == ProxyType.NoProxy) return null;

            // IE proxy
            if (ProxyType == ProxyType.IeProxy) return WebRequest.GetSystemWebProxy();

            // Custom proxy
            ICredentials cred = CredentialCache.DefaultCredentials;

            // Username and Password are used only for Custom with UseAuthentication; every other
            // case that reaches here keeps the current user's default credentials.
            if (ProxyType == ProxyType.Custom && UseAuthentication)
            {
                cred = new NetworkCredential(Username, Password);
            }

            // BypassOnLocal is false, so local addresses also go through the proxy. Host must not
            // be null here, or reading WebAddress throws.
            return new WebProxy(Host.WebAddress, false, null, cred);
        }

        public ProxySettings Clone()
        {
            return new ProxySettings()
            {
                Host = (Host == null) ? new ProxyHost() : Host.Clone(),
                ProxyType = ProxyType,
                UseAuthentication = UseAuthentication,
                Username = Username,
                Password = Password
            };
        }
    }
}
