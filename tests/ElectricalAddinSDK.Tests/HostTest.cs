namespace ElectricalAddinSDK.Tests;

using System;
using System.IO;
using ElectricalAddinSDK.General;
using EwAPI;
using StandInHost;

/// <summary>
/// Begins behind the licence check: registers the stand-in host's application and API, a logger and
/// this (add-in) assembly in AddinContainer, as the connection does, and resets them afterwards.
/// </summary>
public abstract class HostTest : IDisposable
{
    protected HostTest()
    {
        this.Application = new HostApplication(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        AddinContainer.RegisterInstance<EwApplicationX>(this.Application);
        AddinContainer.RegisterInstance<EwAPIX>(new HostApi());
        AddinContainer.RegisterInstance(NLog.LogManager.GetLogger("tests"));
        AddinContainer.RegisterInstance(typeof(HostTest).Assembly);
    }

    protected HostApplication Application { get; }

    public void Dispose() => AddinContainer.Instance.Reset();
}
