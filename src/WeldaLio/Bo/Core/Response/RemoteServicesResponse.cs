/*
 * The server's reply, listing the base URLs of its services.
 */
using System;

namespace WeldaLio.Bo.Core.Response
{
    [Serializable]
    public class RemoteServicesResponse
    {
        public string[] RemoteServices { get; set; }
    }
}
