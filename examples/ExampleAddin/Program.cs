namespace ExampleAddin;

using System;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.General;
using EwAPI;
using StandInHost;

/// <summary>
/// A minimal add-in: the SDK connects it and registers its commands.
/// </summary>
public class ExampleAddin : AddinBasicSkeleton
{
    public ExampleAddin()
        : base("the licence key that the host gave this add-in")
    {
    }
}

/// <summary>
/// One button on the ribbon, in the tab "Example" and the group "Hello".
/// </summary>
public class HelloCommand : AbstractRibbonCommand
{
    public override string CommandName => "ExampleHello";

    protected override string RibbonTabSelector => "Example";

    protected override string RibbonGroupSelector => "Hello";

    protected override string ControlCaption => "Hello";

    protected override string ControlImagePath => null;

    protected override EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlButton;

    public override EwErrorCode execute(EwCommandContextX commandContextX)
    {
        AddinContainer.Get<NLog.Logger>()?.Info("Hello from the example add-in.");
        return EwErrorCode.EW_NO_ERROR;
    }

    public override string getDescription(out EwErrorCode errorCode)
    {
        errorCode = EwErrorCode.EW_NO_ERROR;
        return "Says hello.";
    }
}

/// <summary>
/// Does the host's part: loads the add-in and connects it through the stand-in host.
/// </summary>
public static class Program
{
    public static int Main()
    {
        EwAddIn addin = new ExampleAddin();
        try
        {
            Console.WriteLine($"Connected: {addin.connectToEwAPI(new HostInteropFactory())}");
            return 0;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"The add-in was not connected: {ex.Message}");
            return 1;
        }
    }
}
