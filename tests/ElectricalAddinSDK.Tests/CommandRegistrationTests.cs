namespace ElectricalAddinSDK.Tests;

using System.Linq;
using ElectricalAddinSDK.General;
using ElectricalAddinSDK.Internals;
using EwAPI;
using StandInHost;
using Xunit;

public class CommandRegistrationTests : HostTest
{
    [Fact]
    public void ConnectionStopsAtTheLicenceCheck()
    {
        // After a reset the container holds no host objects, so the connection fails before
        // anything is stored; an argument that is no interop factory fails one step earlier, with
        // its own message.
        AddinContainer.Instance.Reset();
        var addin = new TestAddin();

        var refused = Assert.Throws<System.NullReferenceException>(() => addin.connectToEwAPI(new HostInteropFactory()));

        Assert.Equal("Cannot get EwApplicationX.", refused.Message);
        Assert.Null(AddinContainer.Get<EwInteropFactoryX>());
        Assert.Null(AddinContainer.Get<EwAPIX>());
        var notAFactory = Assert.Throws<System.NullReferenceException>(() => addin.connectToEwAPI(new object()));
        Assert.Equal("EwInteropFactoryX is not initialized.", notAFactory.Message);
    }

    [Fact]
    public void RegistersEveryCommandInCreationOrderWithCaptionBarCommandsLast()
    {
        Assert.Equal(EwErrorCode.EW_NO_ERROR, new AddinCommandRegistrator().RegisterAllCommands());

        var names = this.Application.CommandManager.Commands.Select(command => command.getName(out _));
        Assert.Equal(new[] { nameof(RibbonCommand), nameof(OtherRibbonCommand), nameof(QuickAccessCommand), nameof(ManagerCommand), nameof(SymbolCommand), nameof(CaptionCommand) }, names);
        var caption = (CaptionCommand)this.Application.CommandManager.Find(nameof(CaptionCommand));
        // One layout recalculation has happened by the time the caption-bar command registers,
        // that is, after all the ribbon commands went in.
        Assert.Equal(1, caption.LayoutsBeforeRegister);
    }

    [Fact]
    public void RegistrationStopsAtTheFirstFailure()
    {
        // The host refuses a second command of that name, so the registrator's second command
        // fails: the first stays, nothing after it is added and the layout is never recalculated.
        this.Application.CommandManager.addCommand(new OtherRibbonCommand());

        Assert.Equal(EwErrorCode.EW_OBJECT_ALREADY_EXISTS, new AddinCommandRegistrator().RegisterAllCommands());

        Assert.NotNull(this.Application.CommandManager.Find(nameof(RibbonCommand)));
        Assert.Null(this.Application.CommandManager.Find(nameof(QuickAccessCommand)));
        Assert.Null(this.Application.CommandManager.Find(nameof(CaptionCommand)));
        Assert.Equal(0, this.Application.Ribbon.LayoutCount);
    }

    [Fact]
    public void DisconnectionUnregistersInReverseOrderAndResetsTheContainer()
    {
        var registrator = new AddinCommandRegistrator();
        registrator.RegisterAllCommands();
        var quickAccess = this.Application.CommandManager.Find(nameof(QuickAccessCommand));
        // With its command gone from the manager, the quick-access command cannot unregister; the
        // log shows every other command is still tried, in reverse order with the caption-bar one
        // last, and false is returned.
        this.Application.CommandManager.removeCommand(nameof(QuickAccessCommand));
        CommandLog.Unregistered.Clear();

        Assert.False(registrator.UnregisterAllCommands());

        Assert.Equal(new[] { nameof(SymbolCommand), nameof(ManagerCommand), nameof(QuickAccessCommand), nameof(OtherRibbonCommand), nameof(RibbonCommand), nameof(CaptionCommand) }, CommandLog.Unregistered);
        Assert.Single(this.Application.Ribbon.QuickAccessControl.Controls);
        // Putting the command back lets a second pass succeed and remove the leftover control.
        this.Application.CommandManager.addCommand(quickAccess);
        Assert.True(registrator.UnregisterAllCommands());
        Assert.Empty(this.Application.Ribbon.QuickAccessControl.Controls);

        var entry = new AddinContainerTests.Disposable();
        AddinContainer.RegisterInstance(entry);
        Assert.True(new TestAddin().disconnectFromEwApi());
        Assert.True(entry.Disposed);
        Assert.Null(AddinContainer.Get<EwApplicationX>());
    }
}
