/*
 * Serializable data holder for one product update: publish date, version text, download link and
 * change notes, with no behavior.
 */
using System;

namespace WeldaLio.Bo.Core.Local
{
    [Serializable]
    public class LocalProductUpdateInfo
    {
        public LocalProductUpdateInfo()
        {
        }

        public DateTime PublishDate { get; set; }

        public string Version { get; set; }

        public string DownloadLink { get; set; }

        public string Changes { get; set; }
    }
}
