namespace ElectricalAddinSDK.Internals;

using System;
using System.Configuration;
using System.Reflection;

/// <summary>
/// Points the current domain and ConfigurationManager at the add-in's own configuration file.
/// </summary>
internal static class AppConfigLoader
{
    public static void LoadConfig(string configFilePath)
    {
        AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", configFilePath);
        // Mono ignores that data and reads the file named in the domain's own setup.
        if (typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(AppDomain.CurrentDomain) is AppDomainSetup setup)
        {
            setup.ConfigurationFile = configFilePath;
        }

        // ConfigurationManager keeps the configuration it read first; a new configuration system
        // reads the file again.
        var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        configSystem?.SetValue(null, Activator.CreateInstance(configSystem.GetValue(null).GetType(), true));
    }
}
