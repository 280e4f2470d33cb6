namespace ElectricalAddinSDK.Tests;

using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ElectricalAddinSDK.General;
using Microsoft.Win32;
using StandInHost;
using Xunit;

public class AddinTests : HostTest
{
    [Fact]
    public void LoggerWritesErrorsToTheHostTemporaryFolder()
    {
        new TestAddin().CallConfigureLogger(this.Application);

        // Debug is below the level the file keeps, so only the error line should reach the file;
        // Flush makes NLog write before the file is read.
        AddinContainer.Get<NLog.Logger>().Error("an error to keep");
        AddinContainer.Get<NLog.Logger>().Debug("a debug message");
        NLog.LogManager.Flush();

        var log = File.ReadAllText(Path.Combine(this.Application.getFolderPath(EwAPI.EwApplicationFolderPathValue.kApplicationFolderTemporary, out _), "ElectricalAddinSDK", "addin.log"));
        Assert.Contains("an error to keep", log);
        Assert.DoesNotContain("a debug message", log);
    }

    [Fact]
    public void LoggerWritesBesideTheHostWithoutItsTemporaryFolder()
    {
        // A host made with no temporary folder answers getFolderPath with null, and the file name
        // then renders with no folder at all.
        new TestAddin().CallConfigureLogger(new HostApplication(null));

        var fileTarget = NLog.LogManager.Configuration.FindTargetByName<NLog.Targets.FileTarget>("file");
        Assert.Equal("addin.log", fileTarget.FileName.Render(NLog.LogEventInfo.CreateNullEvent()));
        NLog.LogManager.Configuration = null;
    }

    [Fact]
    public void RegistryKeysAreWrittenAndDeleted()
    {
        // Guid.ToString gives no braces, so they are added to match the key name; FindKey compares
        // names ignoring case.
        var keyName = "{" + typeof(TestAddin).GUID + "}";

        TestAddin.Register("Test add-in", "Registered by the tests");

        using (var machineKey = FindKey(Registry.LocalMachine, keyName))
        using (var userKey = FindKey(Registry.CurrentUser, keyName))
        {
            Assert.Equal(("Test add-in", "Registered by the tests", typeof(TestAddin).Assembly.Location), (machineKey.GetValue("Title"), machineKey.GetValue("Description"), machineKey.GetValue("Path")));
            Assert.Equal(1, userKey.GetValue("StartUp"));
        }

        TestAddin.Unregister();
        Assert.Null(FindKey(Registry.LocalMachine, keyName));
        Assert.Null(FindKey(Registry.CurrentUser, keyName));
    }

    [Fact]
    public void SerializationKeepsTheLicenceKeyAndDllFolder()
    {
        var addin = new TestAddin();
        addin.InitializeConfigAndCustomLoader();
        var formatter = new BinaryFormatter();
        using var stream = new MemoryStream();

        formatter.Serialize(stream, addin);
        stream.Position = 0;
        var copy = (TestAddin)formatter.Deserialize(stream);

        // The copy's state is read back through its own GetObjectData under the names the
        // formatter used, so the check holds only if both values made the round trip.
        var state = new SerializationInfo(typeof(TestAddin), new FormatterConverter());
        copy.GetObjectData(state, default);
        Assert.Equal("not a licence key", state.GetString("licenseKey"));
        Assert.Equal(Path.GetDirectoryName(typeof(TestAddin).Assembly.Location), state.GetString("currentCallerDllPath"));
    }

    /// <summary>
    /// The add-in's key, looked for by its name anywhere below the root.
    /// </summary>
    private static RegistryKey FindKey(RegistryKey parent, string keyName)
    {
        // Depth-first over the whole hive: the first subkey whose name matches, ignoring case as
        // registry names do, is returned open; null when none matches.
        foreach (var subKeyName in parent.GetSubKeyNames())
        {
            var subKey = parent.OpenSubKey(subKeyName);
            var found = string.Equals(subKeyName, keyName, StringComparison.OrdinalIgnoreCase) ? subKey : FindKey(subKey, keyName);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}
