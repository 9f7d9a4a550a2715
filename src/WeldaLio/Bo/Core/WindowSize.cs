/*
 * A width and a height, marked serializable.
 */
using System;

namespace WeldaLio.Bo.Core
{
    [Serializable]
    public class WindowSize
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
