namespace ElectricalAddinSDK.Tests;

using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using ElectricalAddinSDK.Internals;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void ConfigurationManagerReadsTheAddinConfig()
    {
        var otherConfig = Path.GetTempFileName();
        File.WriteAllText(otherConfig, "<configuration><appSettings><add key=\"AddinSetting\" value=\"other\" /></appSettings></configuration>");
        AppConfigLoader.LoadConfig(otherConfig);
        Assert.Equal("other", ConfigurationManager.AppSettings["AddinSetting"]);

        new TestAddin().InitializeConfigAndCustomLoader();

        Assert.Equal("read from the add-in's config", ConfigurationManager.AppSettings["AddinSetting"]);
    }

    [Fact]
    public void ResolverLoadsAssembliesBesideTheAddin()
    {
        // As in the host, the add-in's folder is not the domain's base folder, and the host's own
        // code asks for the load: the runtime refuses it.
        var domain = AppDomain.CreateDomain("host", null, new AppDomainSetup { ApplicationBase = Path.GetTempPath() });
        try
        {
            var addinLocation = typeof(ConfigTests).Assembly.Location;
            var host = (HostSide)domain.CreateInstanceFromAndUnwrap(addinLocation, typeof(HostSide).FullName);
            // A DLL beside the add-in that nothing in this domain loads before.
            var otherVersion = "Microsoft.TestPlatform.CoreUtilities, Version=99.0.0.0";
            Assert.Null(host.Load(otherVersion));

            host.InitializeAddin();

            Assert.Equal(Path.Combine(Path.GetDirectoryName(addinLocation), "Microsoft.TestPlatform.CoreUtilities.dll"), host.Load(otherVersion));
            Assert.Null(host.Load("NoSuchAddinDependency"));
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    public class HostSide : MarshalByRefObject
    {
        public void InitializeAddin() => new TestAddin().InitializeConfigAndCustomLoader();

        /// <summary>
        /// Loads from code that, like the host's, lies outside the add-in's folder; null when the
        /// load is refused.
        /// </summary>
        public string Load(string assemblyName)
        {
            var host = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Host"), AssemblyBuilderAccess.Run).DefineDynamicModule("Host").DefineType("Host", TypeAttributes.Public);
            var il = host.DefineMethod("Load", MethodAttributes.Public | MethodAttributes.Static, typeof(Assembly), new[] { typeof(string) }).GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(Assembly).GetMethod("Load", new[] { typeof(string) }));
            il.Emit(OpCodes.Ret);
            try
            {
                return ((Assembly)host.CreateType().GetMethod("Load").Invoke(null, new object[] { assemblyName })).Location;
            }
            catch (TargetInvocationException ex) when (ex.InnerException is FileNotFoundException)
            {
                return null;
            }
        }
    }
}
