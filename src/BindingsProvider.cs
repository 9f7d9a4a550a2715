/*
 * Describes the current machine for a platform: its type plus the machine name and user name from
 * Environment.
 */
using System;

using WeldaLio.Bo;
using WeldaLio.Bo.Core;

internal sealed class BindingsProvider
{
    public PlatformBindings GetPlatformBindings(PlatformType platformType)
    {
        return new PlatformBindings
        {
            PlatformType = platformType,
            MachineName = Environment.MachineName,
            UserName = Environment.UserName
        };
    }
}
