/*
 * Gives a folder under the user's temp directory for each version and platform, creating it if
 * needed.
 */
using System;
using System.IO;

using WeldaLio.Bo;

internal static class PathResolver
{
    public static string GetTempDirLocation(PlatformType platformType, Guid version)
    {
        // The version is written as 32 hex digits without dashes ("N"), followed by a subfolder
        // such as Desktop.
        var dir = Path.Combine(Path.GetTempPath(), version.ToString("N"), platformType.ToString());
        Directory.CreateDirectory(dir);

        return dir;
    }
}
