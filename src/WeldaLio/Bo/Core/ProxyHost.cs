using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class ProxyHost
    {
        #region Constructors

        /// <summary>
        /// Defaults give an empty address with port 8080, so WebAddress reads ":8080" until Address
        /// is set.
        /// </summary>
        public ProxyHost()
        {
            Address = string.Empty;
            Port = 8080;
        }

        #endregion

        #region Public

        public string Address { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// Gets the whole hostname, ready to be used for a WebProxy class.
        /// </summary>
        public string WebAddress { get { return String.Format("{0}:{1}", Address, Port); } }

        public Uri Uri
        {
            // Builds a new http Uri on each read; throws when Address is empty or not a valid host.
            get { return new Uri("http://" + WebAddress); }
        }

        /// <summary>
        /// Copies only Address and Port into a fresh instance.
        /// </summary>
        public ProxyHost Clone()
        {
            return new ProxyHost() { Address = Address, Port = Port };
        }

        #endregion
    }
}
