/*
 * Serializable holder storing just a popup window's client size.
 */
using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class PopupWindowSettings
    {
        public PopupWindowSettings()
        {
        }

        public WindowSize ClientSize { get; set; }
    }
}
