using System;

using DirectShow;
using DirectShow.Helper;

namespace AirPlayer.Common.DirectShow
{
    public static class Utils
    {
        public static IBaseFilter AddFilterByName(IGraphBuilder graphBuilder, Guid deviceCategory, string friendlyName)
        {
            IBaseFilter filter = null;

            if (graphBuilder == null)
            {
                return null;
            }

            var dsDevices = new DSCategory(deviceCategory);

            foreach (var device in dsDevices)
            {
                // The name comparison ignores case.
                if (string.Compare(device.Name, friendlyName, true) == 0)
                {
                    // Only the first device whose name matches is tried; a failed add returns null
                    // at once, with no attempt on later devices of the same name. The friendly
                    // name is also used as the filter's name in the graph.
                    if (((IFilterGraph2)graphBuilder).AddSourceFilterForMoniker(device.Value, null, friendlyName, ref filter) == 0 && filter != null)
                    {
                        // Now new instance of the filter was added to the graph
                        break;
                    }
                    else
                    {
                        // Error: we could not add filter to the graph, so return empty filter
                        return null;
                    }
                }
            }

            // Null when no device in the category matches.
            return filter;
        }
    }
}
