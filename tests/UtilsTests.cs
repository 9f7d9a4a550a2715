/*
 * Checks that Utils.AddFilterByName finds an installed device by category and name regardless of
 * case, and adds it to the graph under the requested name. It must return null for a null graph,
 * an unknown name or a device without a value.
 */
using System;
using System.Linq;

using AirPlayer.Common.DirectShow;
using DirectShow;
using DirectShow.Helper;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void FilterIsAddedByFriendlyNameElseNull()
    {
        var category = Guid.NewGuid();
        DSCategory.InstalledDevices.Add(new DSDevice { Category = category, Name = "USB Camera", Value = new object() });
        DSCategory.InstalledDevices.Add(new DSDevice { Category = category, Name = "Broken Camera", Value = null });
        var graph = new FilterGraph();

        var filter = Utils.AddFilterByName(graph, category, "usb camera");

        Assert.NotNull(filter);
        Assert.Equal("usb camera", graph.Filters.Single().Key);
        Assert.Same(filter, graph.Filters.Single().Value);
        Assert.Null(Utils.AddFilterByName(null, category, "USB Camera"));
        Assert.Null(Utils.AddFilterByName(graph, category, "Screen Capture"));
        Assert.Null(Utils.AddFilterByName(graph, category, "Broken Camera"));
        // None of the three failed calls may add a filter to the graph.
        Assert.Single(graph.Filters);
    }
}
