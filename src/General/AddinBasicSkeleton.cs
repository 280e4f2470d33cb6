/*
 * Connects an add-in to the EwAPI host, fills the shared AddinContainer, sets up logging and
 * registers the add-in's commands, then undoes the registration on disconnect.
 * InitializeConfigAndCustomLoader should run first, from the add-in's own code, because it records
 * the folder that the assembly resolver searches. connectToEwAPI runs a fixed sequence in
 * OnConnectToEwAPI, with virtual hooks between the steps. Static helpers write and delete the
 * registry keys that list the add-in.
 */
namespace ElectricalAddinSDK.General;

using ElectricalAddinSDK.Internals;
using EwAPI;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Microsoft.Win32;

/// <summary>
/// GetObjectData and the protected constructor must use the same three keys, so that a deserialized
/// instance gets back its path, license key and registrator.
/// </summary>
[Serializable]
[ComVisible(true)]
public abstract class AddinBasicSkeleton : EwAddIn, System.Runtime.Serialization.ISerializable
{
    private readonly string licenseKey;
    /// <summary>
    /// Null until OnConnectToEwAPI reaches command registration; disconnectFromEwApi treats null as
    /// nothing to unregister.
    /// </summary>
    private AddinCommandRegistrator? addinCommandRegistrator;
    /// <summary>
    /// Folder of the assembly that called InitializeConfigAndCustomLoader; the assembly resolver
    /// looks for dependencies only here.
    /// </summary>
    private string? currentCallerDllPath;

    public AddinBasicSkeleton(string licenseKey)
    {
        this.licenseKey = licenseKey;
    }

    protected AddinBasicSkeleton(SerializationInfo info, StreamingContext context)
    {
        this.currentCallerDllPath = info.GetString("currentCallerDllPath");
        this.licenseKey = info.GetString("licenseKey");
        this.addinCommandRegistrator = info.GetValue("addinCommandRegistrator", typeof(AddinCommandRegistrator)) as AddinCommandRegistrator;
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("currentCallerDllPath", this.currentCallerDllPath);
        info.AddValue("licenseKey", this.licenseKey);
        info.AddValue("addinCommandRegistrator", this.addinCommandRegistrator);
    }

    /// <summary>
    /// GetCallingAssembly returns the assembly of the direct caller, so the caller must be the
    /// add-in's own code. The config path is the DLL path with ".config" appended, e.g.
    /// C:\Addin\My.dll gives C:\Addin\My.dll.config.
    /// </summary>
    public void InitializeConfigAndCustomLoader()
    {
        var currentAssembly = Assembly.GetCallingAssembly();
        this.currentCallerDllPath = Path.GetDirectoryName(currentAssembly.Location);
        AppConfigLoader.LoadConfig(Path.Combine(currentAssembly.Location + ".config"));
        // Removing before adding keeps a single subscription if this method runs more than once.
        AppDomain.CurrentDomain.AssemblyResolve -= this.CustomAssemblyResolverToLocalAddinFolder;
        AppDomain.CurrentDomain.AssemblyResolve += this.CustomAssemblyResolverToLocalAddinFolder;
    }

    public bool connectToEwAPI(object ewInteropFactory) => this.OnConnectToEwAPI(ewInteropFactory);

    /// <summary>
    /// Returns true when every step succeeds, and false only when CancelLoadAddin asks to stop;
    /// other failures throw. Steps run in this order: application, API, container registrations,
    /// logger, hook, cancellation check, pre-hook, command registration, post-hook.
    /// </summary>
    public virtual bool OnConnectToEwAPI(object ewInteropFactory)
    {
        EwInteropFactoryX? ewInteropFactoryX = ewInteropFactory as EwInteropFactoryX;
        if (ewInteropFactoryX == null)
        {
            throw new NullReferenceException("EwInteropFactoryX is not initialized.");
        }

        // The null check runs before the error-code check, so a null result throws
        // NullReferenceException whatever the error code is.
        var ewApplicationX = ewInteropFactoryX.getEwApplication(this.licenseKey, out EwErrorCode errorCode);
        if (ewApplicationX == null)
        {
            throw new NullReferenceException("Cannot get EwApplicationX.");
        }
        else if (errorCode != EwErrorCode.EW_NO_ERROR)
        {
            throw new Exception("Cannot get EwApplicationX.");
        }

        var ewApiX = ewInteropFactoryX.getEwAPI(out errorCode);
        if (ewApiX == null)
        {
            throw new NullReferenceException("Cannot get ewAPIX.");
        }
        else if (errorCode != EwErrorCode.EW_NO_ERROR)
        {
            throw new Exception("Cannot get EwAPIX.");
        }

        try
        {
            // The catch block, the command registrator and the resource helpers read these objects
            // back from AddinContainer by type.
            AddinContainer.RegisterInstance(ewInteropFactoryX);
            AddinContainer.RegisterInstance(ewApiX);
            AddinContainer.RegisterInstance(ewApplicationX);
            this.ConfigureLogger(ewApplicationX);
            // The command registrator scans the add-in's assembly for commands, and the resource
            // extractor reads from it.
            AddinContainer.RegisterInstance(this.GetType().Assembly);
            errorCode = this.BeforeLockingAddinContainer();
            if (errorCode != EwErrorCode.EW_NO_ERROR)
            {
                throw new Exception("BeforeLockingAddinContainer fail");
            }
        }
        catch (Exception ex)
        {
            // Only failures inside this try are logged as Fatal. The lookups are null-conditional
            // because the failure may happen before the API or the logger is registered. throw;
            // rethrows the original exception.
            var exceptionMessage = string.Format(AddinContainer.Get<EwAPIX>()?.loadUiCommonString(EwUiCommonResourceText.k_EW_STR_3DX_ERROR_DURING_INITIALIZATION_ADDIN, out EwErrorCode errorCodeUiCommon), ex.Message);
            AddinContainer.Get<NLog.Logger>()?.Fatal(exceptionMessage);
            throw;
        }

        // Cancelling here comes before any command is registered, so there is nothing to undo, but
        // the container stays filled.
        if (this.CancelLoadAddin())
        {
            return false;
        }

        errorCode = this.BeforeRegisterCommand();
        if (errorCode != EwErrorCode.EW_NO_ERROR)
        {
            throw new Exception("BeforeRegisterCommand fail");
        }

        this.addinCommandRegistrator = new AddinCommandRegistrator();
        errorCode = this.addinCommandRegistrator.RegisterAllCommands();
        if (errorCode != EwErrorCode.EW_NO_ERROR)
        {
            // Unregisters the commands that were registered before the failure, newest first.
            this.addinCommandRegistrator.UnregisterAllCommands();
            throw new Exception("RegisterAllCommands fail");
        }

        errorCode = this.AfterRegisterCommand();
        if (errorCode != EwErrorCode.EW_NO_ERROR)
        {
            this.addinCommandRegistrator.UnregisterAllCommands();
            throw new Exception("AfterRegisterCommand fail");
        }

        return true;
    }

    /// <summary>
    /// The container is reset even when some commands fail to unregister; the result is then false.
    /// With no registrator, for example after a cancelled load, the result is true.
    /// </summary>
    public virtual bool disconnectFromEwApi()
    {
        bool success = this.addinCommandRegistrator?.UnregisterAllCommands() ?? true;
        AddinContainer.Instance.Reset();
        return success;
    }

    /// <summary>
    /// Skip(1) drops this method's own stack frame, so Path is the location of the immediate
    /// caller's assembly. The key name is the type's GUID in braces. The machine key holds a
    /// default value of 0, Description, Title and Path; the user key sets StartUp to 1. Errors go
    /// to the console and are not rethrown.
    /// </summary>
    protected static void RegisterAddin(System.Type t, string title, string description)
    {
        try
        {
            var dllLocation = new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod().ReflectedType.Assembly.Location).Skip(1).First();

            RegistryKey baseKeyMachine = Registry.LocalMachine;
            RegistryKey baseKeyCurrent = Registry.CurrentUser;
            var path = @"SOFTWARE\SOLIDWORKS\SOLIDWORKS Electrical\AddIns\{" + t.GUID.ToString() + "}";
            using RegistryKey registryKey = baseKeyMachine.CreateSubKey(path);
            registryKey.SetValue(null, 0);
            registryKey.SetValue("Description", description);
            registryKey.SetValue("Title", title);
            registryKey.SetValue("Path", dllLocation);

            using RegistryKey addInkey = baseKeyCurrent.CreateSubKey(path);
            addInkey.SetValue("StartUp", 1, RegistryValueKind.DWord);
        }
        catch (NullReferenceException nl)
        {
            Console.WriteLine("There was a problem registering this dll. \n\"" + nl.Message + "\"");
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    protected static void UnregisterAddin(System.Type t)
    {
        try
        {
            var path = @"SOFTWARE\SOLIDWORKS\SOLIDWORKS Electrical\AddIns\{" + t.GUID.ToString() + "}";

            // A key that is already missing is skipped, so the other one is still deleted.
            Registry.LocalMachine.DeleteSubKey(path, false);
            Registry.CurrentUser.DeleteSubKey(path, false);
        }
        catch (NullReferenceException nl)
        {
            Console.WriteLine("There was a problem unregistering this dll: " + nl.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("There was a problem unregistering this dll: " + e.Message);
        }
    }

    /// <summary>
    /// Configure the logger (can be overrided to add specific target if needed)
    /// </summary>
    protected virtual void ConfigureLogger(EwApplicationX ewApplicationX)
    {
        var config = new NLog.Config.LoggingConfiguration();

        // Create console target for debugging
        var consoleTarget = new NLog.Targets.DebuggerTarget
        {
            Layout = @"${date:format=HH\:mm\:ss} ${message}"
        };
        config.AddTarget("console", consoleTarget);

        // Create file target
        var fileTarget = new NLog.Targets.FileTarget();
        // GetExecutingAssembly names the assembly that contains this class, not a derived add-in's
        // assembly.
        var addinFolderName = Assembly.GetExecutingAssembly().GetName().Name;
        var fileName = "addin.log";
        var temporaryPath = ewApplicationX.getFolderPath(EwApplicationFolderPathValue.kApplicationFolderTemporary, out EwErrorCode errorCode);
        // With temporary folder T and assembly name N, the log is T\N\addin.log; if the folder
        // lookup fails, it is the relative path addin.log.
        if (errorCode != EwErrorCode.EW_NO_ERROR)
        {
            fileTarget.FileName = fileName;
        }
        else
        {
            fileTarget.FileName = Path.Combine(temporaryPath, addinFolderName, fileName);
        }

        // Once the log passes 10 MB it is archived, and only one archive file is kept.
        fileTarget.MaxArchiveFiles = 1;
        fileTarget.ArchiveAboveSize = 10 * 1024 * 1024; // 10 MB
        fileTarget.ConcurrentWrites = false;
        config.AddTarget("file", fileTarget);

        // Defined rules for each targets
        var debugRule = new NLog.Config.LoggingRule("*", NLog.LogLevel.Debug, consoleTarget);
        config.LoggingRules.Add(debugRule);

        // Only errors on file
        var errorRule = new NLog.Config.LoggingRule("*", NLog.LogLevel.Error, fileTarget);
        config.LoggingRules.Add(errorRule);

        // This replaces NLog's global configuration; the named logger is then put in
        // AddinContainer for later Get<NLog.Logger>() calls.
        NLog.LogManager.Configuration = config;
        AddinContainer.RegisterInstance(NLog.LogManager.GetLogger(addinFolderName));
    }

    /// <summary>
    /// The default hooks succeed and do nothing. Only a failure of BeforeLockingAddinContainer is
    /// logged as Fatal before the throw.
    /// </summary>
    protected virtual EwErrorCode BeforeLockingAddinContainer() => EwErrorCode.EW_NO_ERROR;

    protected virtual EwErrorCode BeforeRegisterCommand() => EwErrorCode.EW_NO_ERROR;

    protected virtual EwErrorCode AfterRegisterCommand() => EwErrorCode.EW_NO_ERROR;

    protected virtual bool CancelLoadAddin() => false;

    private System.Reflection.Assembly? CustomAssemblyResolverToLocalAddinFolder(object sender, ResolveEventArgs args)
    {
        var assemblyName = new AssemblyName(args.Name);
        var dllPath = Path.Combine(this.currentCallerDllPath, assemblyName.Name + ".dll");
        if (File.Exists(dllPath))
        {
            return Assembly.LoadFrom(dllPath);
        }

        return null;
    }
}
