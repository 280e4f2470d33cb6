/*
 * Defines one test command for each command base class: two ribbon commands, a quick-access
 * command, a multi-manager command, a symbol-manager command and a caption-bar command. Each
 * command's description comes from CommandLog.Describe. Each command appends its name to
 * CommandLog.Unregistered when its managed clean-up runs, so that list records the teardown order
 * across all commands. Static fields on RibbonCommand and QuickAccessCommand let a test change the
 * values the base classes read. The manager and caption commands store what their last execution
 * received.
 */
namespace ElectricalAddinSDK.Tests;

using System.Collections.Generic;
using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.Commands.RibonnBarManager;
using ElectricalAddinSDK.General;
using EwAPI;
using StandInHost;

/// <summary>
/// The add-in's (this assembly's) commands: AddinCommandRegistrator registers every one of them.
/// </summary>
public static class CommandLog
{
    /// <summary>
    /// Command names in the order their clean-up ran, which is the order of unregistration.
    /// </summary>
    public static List<string> Unregistered { get; } = new List<string>();

    /// <summary>
    /// Always reports EW_NO_ERROR and returns a fixed prefix plus the command name; for
    /// RibbonCommand this gives "Test command RibbonCommand".
    /// </summary>
    public static string Describe(AbstractCommand command, out EwErrorCode errorCode)
    {
        errorCode = EwErrorCode.EW_NO_ERROR;
        return "Test command " + command.CommandName;
    }
}

public class RibbonCommand : AbstractRibbonCommand
{
    /// <summary>
    /// Mutable static fields, shared by every RibbonCommand instance, so a test can retarget the
    /// tab or group; a changed value stays set for later tests unless reset.
    /// </summary>
    public static string TabSelector = "Tools";
    public static string GroupSelector = "Extras";

    public override string CommandName => nameof(RibbonCommand);

    /// <summary>
    /// CreationOrder values here are distinct, 0 to 5, giving a known sequence to compare
    /// registration and CommandLog.Unregistered against.
    /// </summary>
    public override int CreationOrder => 1;

    protected override string RibbonTabSelector => TabSelector;

    protected override string RibbonGroupSelector => GroupSelector;

    protected override string ControlCaption => "Ribbon";

    protected override string ControlImagePath => "ribbon.png";

    protected override string Tooltip => "Runs the ribbon command";

    protected override bool AddGroupSeparatorBefore => true;

    protected override EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlButton;

    /// <summary>
    /// Declaring these with new makes the base class's protected position lookups public for tests;
    /// they only forward, so results are exactly what the base computes.
    /// </summary>
    public new int GetTabIDPosition(int id) => base.GetTabIDPosition(id);

    public new int GetGroupIDPosition(int id) => base.GetGroupIDPosition(id);

    public new int GetCtrlIDPosition(int id) => base.GetCtrlIDPosition(id);

    public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;

    public override string getDescription(out EwErrorCode errorCode) => CommandLog.Describe(this, out errorCode);

    /// <summary>
    /// Runs during disposal; appending here, rather than in a destructor or test code, makes the
    /// list reflect the order the base classes actually clean up.
    /// </summary>
    protected override void DisposeManagedObject() => CommandLog.Unregistered.Add(this.CommandName);
}

/// <summary>
/// Shares the Tools tab with RibbonCommand but sits in the More group, is a check box, and does not
/// override Tooltip or AddGroupSeparatorBefore.
/// </summary>
public class OtherRibbonCommand : AbstractRibbonCommand
{
    public override string CommandName => nameof(OtherRibbonCommand);

    public override int CreationOrder => 2;

    protected override string RibbonTabSelector => "Tools";

    protected override string RibbonGroupSelector => "More";

    protected override string ControlCaption => "Other";

    /// <summary>
    /// Returns null, so the base class receives no image path for this control.
    /// </summary>
    protected override string ControlImagePath => null;

    protected override EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlCheckBox;

    public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;

    public override string getDescription(out EwErrorCode errorCode) => CommandLog.Describe(this, out errorCode);

    protected override void DisposeManagedObject() => CommandLog.Unregistered.Add(this.CommandName);
}

public class QuickAccessCommand : AbstractQuickAccessToolbarCommand
{
    /// <summary>
    /// Returned by GetPositionToInsertCtrl; it starts at -1 and, being static, keeps any value a
    /// test sets for every later instance.
    /// </summary>
    public static int Position = -1;

    public override string CommandName => nameof(QuickAccessCommand);

    public override int CreationOrder => 3;

    protected override string ControlCaption => "Quick";

    protected override string ControlImagePath => "quick.png";

    protected override string Tooltip => "Runs the quick command";

    protected override EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlButton;

    /// <summary>
    /// Re-exposes the base class's protected CurrentControl so a test can inspect the control it
    /// holds.
    /// </summary>
    public new EwRibbonControlX CurrentControl => base.CurrentControl;

    public override EwErrorCode execute(EwCommandContextX commandContextX) => EwErrorCode.EW_NO_ERROR;

    public override string getDescription(out EwErrorCode errorCode) => CommandLog.Describe(this, out errorCode);

    protected override int GetPositionToInsertCtrl() => Position;

    protected override void DisposeManagedObject() => CommandLog.Unregistered.Add(this.CommandName);
}

public class ManagerCommand : AbstractMultiManagerRibbonCommand
{
    public override string CommandName => nameof(ManagerCommand);

    public override int CreationOrder => 4;

    /// <summary>
    /// Null until Execute runs, then the manager type passed on the latest call.
    /// </summary>
    public EwDialogManagerType? ExecutedFor { get; private set; }

    /// <summary>
    /// Builds a new array on every read, naming the project and report managers.
    /// </summary>
    protected override EwDialogManagerType[] ListOfDialogManagerTypes => new[] { EwDialogManagerType.kEwDialogProjectManager, EwDialogManagerType.kEwDialogReportManager };

    protected override string RibbonTabSelector => "Add-ins";

    protected override string RibbonGroupSelector => "Managers";

    protected override string ControlCaption => "Manager";

    protected override string ControlImagePath => "manager.png";

    protected override EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlButton;

    /// <summary>
    /// Overrides the manager-aware Execute overload; it records the caller's manager type and
    /// always returns EW_NO_ERROR.
    /// </summary>
    public override EwErrorCode Execute(EwCommandContextX commandContextX, EwDialogManagerType ewDialogManagerType)
    {
        this.ExecutedFor = ewDialogManagerType;
        return EwErrorCode.EW_NO_ERROR;
    }

    public override string getDescription(out EwErrorCode errorCode) => CommandLog.Describe(this, out errorCode);

    protected override void DisposeManagedObject() => CommandLog.Unregistered.Add(this.CommandName);
}

/// <summary>
/// Same recording pattern as ManagerCommand, but on the symbol-manager base, and it does not
/// override ListOfDialogManagerTypes.
/// </summary>
public class SymbolCommand : AbstractSymbolManagerRibbonCommand
{
    public override string CommandName => nameof(SymbolCommand);

    public override int CreationOrder => 5;

    public EwDialogManagerType? ExecutedFor { get; private set; }

    protected override string RibbonTabSelector => "Add-ins";

    protected override string RibbonGroupSelector => "Symbols";

    protected override string ControlCaption => "Symbol";

    protected override string ControlImagePath => null;

    protected override EwRibbonControlType RibbonControlType => EwRibbonControlType.kControlButton;

    public override EwErrorCode Execute(EwCommandContextX commandContextX, EwDialogManagerType ewDialogManagerType)
    {
        this.ExecutedFor = ewDialogManagerType;
        return EwErrorCode.EW_NO_ERROR;
    }

    public override string getDescription(out EwErrorCode errorCode) => CommandLog.Describe(this, out errorCode);

    protected override void DisposeManagedObject() => CommandLog.Unregistered.Add(this.CommandName);
}

/// <summary>
/// The lowest CreationOrder, yet registered last, as every caption bar command.
/// </summary>
public class CaptionCommand : AbstractCaptionBarCommand
{
    public override string CommandName => nameof(CaptionCommand);

    public override int CreationOrder => 0;

    /// <summary>
    /// How many times the main ribbon's layout had been recalculated when this command registered.
    /// </summary>
    public int LayoutsBeforeRegister { get; private set; } = -1;

    /// <summary>
    /// Holds the default Rectangle until execute runs, then whatever GetRectFromParameterList
    /// returned.
    /// </summary>
    public System.Drawing.Rectangle PressedButton { get; private set; }

    protected override string ControlCaption => "Caption";

    protected override string ControlImagePath => "caption.png";

    protected override string Tooltip => "Runs the caption command";

    protected override EwCaptionBarPushButtonStyle CaptionBarPushButtonStyle => EwCaptionBarPushButtonStyle.kButtonDropDown;

    /// <summary>
    /// Captures the host ribbon's LayoutCount before delegating to base registration, so a test can
    /// see how many layout recalculations preceded this command. The cast requires the container's
    /// EwApplicationX to be a HostApplication; any other type throws InvalidCastException before
    /// base.Register runs.
    /// </summary>
    public override EwErrorCode Register()
    {
        this.LayoutsBeforeRegister = ((HostApplication)AddinContainer.Get<EwApplicationX>()).Ribbon.LayoutCount;
        return base.Register();
    }

    public override EwErrorCode execute(EwCommandContextX commandContextX)
    {
        // Stores the rectangle so a test can read it after execute.
        this.PressedButton = this.GetRectFromParameterList();
        return EwErrorCode.EW_NO_ERROR;
    }

    public override string getDescription(out EwErrorCode errorCode) => CommandLog.Describe(this, out errorCode);

    protected override void DisposeManagedObject() => CommandLog.Unregistered.Add(this.CommandName);
}
