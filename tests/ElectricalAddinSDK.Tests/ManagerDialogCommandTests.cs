/*
 * Checks that a manager-dialog command puts its tab, group and control on each manager dialog's
 * own ribbon while that dialog is open, and that it reads the dialog type back from the command
 * line its control runs.
 */
namespace ElectricalAddinSDK.Tests;

using EwAPI;
using StandInHost;
using Xunit;

public class ManagerDialogCommandTests : HostTest
{
    [Fact]
    public void ControlComesAndGoesWithEachDialogAndRunsForItsType()
    {
        var command = new ManagerCommand();
        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Register());
        var project = this.Application.GetManagerDialog(EwDialogManagerType.kEwDialogProjectManager);
        var report = this.Application.GetManagerDialog(EwDialogManagerType.kEwDialogReportManager);

        project.Open();
        report.Open();

        foreach (var dialog in new[] { project, report })
        {
            var tab = Assert.Single(dialog.Ribbon.Tabs);
            Assert.Equal("Add-ins", tab.Caption);
            Assert.Equal("Managers", Assert.Single(tab.Groups).Caption);
            var control = Assert.Single(tab.Groups[0].Controls);
            Assert.Equal("Manager", control.Caption);
            Assert.Equal($"ManagerCommand EwDialogManagerType={(int)dialog.DialogType}", control.Command);
            // The host splits the line at spaces and hands the command the words after its name,
            // so EwDialogManagerType=N is the only parameter.
            this.Application.CommandManager.RunCommand(control.Command);
            Assert.Equal(dialog.DialogType, command.ExecutedFor);
        }

        Assert.Empty(this.Application.Ribbon.Tabs);
        // With no parameter, or with a number that is no dialog type, the command falls back to
        // kEwDialogUnknown.
        this.Application.CommandManager.RunCommand("ManagerCommand");
        Assert.Equal(EwDialogManagerType.kEwDialogUnknown, command.ExecutedFor);
        this.Application.CommandManager.RunCommand("ManagerCommand EwDialogManagerType=99");
        Assert.Equal(EwDialogManagerType.kEwDialogUnknown, command.ExecutedFor);

        project.Close();
        Assert.Empty(project.Ribbon.Tabs);
        Assert.Single(report.Ribbon.Tabs);

        // After unregistering, opening a dialog no longer adds anything.
        command.Unregister();
        project.Open();
        Assert.Empty(project.Ribbon.Tabs);
    }

    [Fact]
    public void SingleManagerCommandRunsForItsOwnDialog()
    {
        var command = new SymbolCommand();
        command.Register();
        var symbols = this.Application.GetManagerDialog(EwDialogManagerType.kEwDialogSymbolManager);

        symbols.Open();

        var control = Assert.Single(Assert.Single(Assert.Single(symbols.Ribbon.Tabs).Groups).Controls);
        Assert.Equal("SymbolCommand EwDialogManagerType=3", control.Command);
        // The single-manager command reports its own dialog whatever type number the line carries.
        this.Application.CommandManager.RunCommand("SymbolCommand EwDialogManagerType=2");
        Assert.Equal(EwDialogManagerType.kEwDialogSymbolManager, command.ExecutedFor);
    }
}
