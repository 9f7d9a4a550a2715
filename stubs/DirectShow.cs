// A plain stand-in for the DirectShow interop library, a Windows device framework that no package serves
// here. It holds only what Utils.AddFilterByName calls: a graph that keeps the filters added to it with
// their names, and a device list that the caller installs, as the machine's devices would be.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DirectShow
{
    public interface IBaseFilter
    {
    }

    public interface IGraphBuilder
    {
    }

    public interface IFilterGraph2 : IGraphBuilder
    {
        int AddSourceFilterForMoniker(object moniker, object bindContext, string filterName, ref IBaseFilter filter);
    }

    public class FilterGraph : IFilterGraph2
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        public FilterGraph()
        {
            Filters = new List<KeyValuePair<string, IBaseFilter>>();
        }

        public List<KeyValuePair<string, IBaseFilter>> Filters { get; private set; }

        public int AddSourceFilterForMoniker(object moniker, object bindContext, string filterName, ref IBaseFilter filter)
        {
            filter = null;

            // A null moniker cannot be bound to a filter.
            if (moniker == null)
            {
                return E_FAIL;
            }

            filter = new SourceFilter();
            Filters.Add(new KeyValuePair<string, IBaseFilter>(filterName, filter));

            return 0;
        }

        private sealed class SourceFilter : IBaseFilter
        {
        }
    }
}

namespace DirectShow.Helper
{
    public class DSDevice
    {
        public Guid Category { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class DSCategory : IEnumerable<DSDevice>
    {
        /// <summary>
        /// The machine's device list: the devices that the caller installed, each in its category.
        /// </summary>
        public static readonly List<DSDevice> InstalledDevices = new List<DSDevice>();

        private readonly Guid _category;

        public DSCategory(Guid category)
        {
            _category = category;
        }

        public IEnumerator<DSDevice> GetEnumerator()
        {
            return InstalledDevices.FindAll(device => device.Category == _category).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
