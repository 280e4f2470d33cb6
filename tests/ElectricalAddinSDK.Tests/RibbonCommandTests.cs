namespace ElectricalAddinSDK.Tests;

using System;
using System.Drawing;
using EwAPI;
using StandInHost;
using Xunit;

public class RibbonCommandTests : HostTest
{
    [Fact]
    public void RibbonCommandAddsItsControlAndRemovesWhatItEmptied()
    {
        var command = new RibbonCommand();
        var other = new OtherRibbonCommand();

        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Register());
        Assert.Equal(EwErrorCode.EW_NO_ERROR, other.Register());

        var tab = Assert.Single(this.Application.Ribbon.Tabs);
        Assert.Equal("Tools", tab.Caption);
        Assert.Equal(new[] { "Extras", "More" }, tab.Groups.ConvertAll(group => group.Caption));
        var control = Assert.Single(tab.Groups[0].Controls);
        Assert.Equal(("Ribbon", "RibbonCommand", "ribbon.png", "Runs the ribbon command", true), (control.Caption, control.Command, control.ImagePath, control.ToolTip, control.BeginGroup));
        Assert.Same(command, this.Application.CommandManager.Find("RibbonCommand"));

        // Unregistering removes the control and then the Extras group it left empty, but not the
        // tab, which still holds More; the second unregister empties the tab and so removes it
        // too.
        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Unregister());
        Assert.Equal("More", Assert.Single(Assert.Single(this.Application.Ribbon.Tabs).Groups).Caption);
        Assert.Equal(EwErrorCode.EW_NO_ERROR, other.Unregister());
        Assert.Empty(this.Application.Ribbon.Tabs);
        Assert.Empty(this.Application.CommandManager.Commands);
    }

    [Fact]
    public void NumericSelectorsFindByIdAndNeverCreate()
    {
        var tab = (HostRibbonTab)this.Application.Ribbon.insertTab("Home", -1, out _);
        var group = (HostRibbonGroup)tab.addGroup("Clipboard", out _);
        try
        {
            // A selector that parses as a number is taken as the host ID of an existing item, so
            // the control goes into this group and no tab is created.
            RibbonCommand.TabSelector = tab.ID.ToString();
            RibbonCommand.GroupSelector = group.ID.ToString();
            Assert.Equal(EwErrorCode.EW_NO_ERROR, new RibbonCommand().Register());
            Assert.Single(this.Application.Ribbon.Tabs);
            Assert.Equal("RibbonCommand", Assert.Single(group.Controls).Command);

            // The host refuses a second command of the same name, so the earlier registration is
            // taken out before each new try.
            this.Application.CommandManager.removeCommand("RibbonCommand");
            // No item has ID -5, and a numeric selector never creates one, so Register throws
            // instead.
            RibbonCommand.GroupSelector = "-5";
            Assert.Throws<InvalidOperationException>(() => new RibbonCommand().Register());
            this.Application.CommandManager.removeCommand("RibbonCommand");
            RibbonCommand.TabSelector = "-5";
            Assert.Throws<InvalidOperationException>(() => new RibbonCommand().Register());
            Assert.Single(this.Application.Ribbon.Tabs);
        }
        finally
        {
            RibbonCommand.TabSelector = "Tools";
            RibbonCommand.GroupSelector = "Extras";
        }
    }

    [Fact]
    public void LookUpsFindByIdOrGiveMinusOne()
    {
        var command = new RibbonCommand();
        // The Home tab comes first, so the registered Tools tab sits at index 1 and a correct
        // index cannot be mistaken for a default of zero.
        this.Application.Ribbon.insertTab("Home", -1, out _);
        command.Register();
        var tab = this.Application.Ribbon.Tabs[1];
        var group = tab.Groups[0];
        var control = group.Controls[0];

        Assert.Equal(1, command.FindTabIndexInCurrentRibbon(this.Application.Ribbon, tab.ID));
        Assert.Equal(0, command.FindGroupIndexInCurrentTab(tab, group.ID));
        Assert.Equal(0, command.FindCtrlIndexInCurrentGroup(group, control.ID));
        Assert.Equal(1, command.GetTabIDPosition(tab.ID));
        Assert.Equal(0, command.GetGroupIDPosition(group.ID));
        Assert.Equal(0, command.GetCtrlIDPosition(control.ID));

        // IDs come from one counter shared by tabs, groups and controls, so an ID of another kind
        // of item never matches and every look-up gives -1.
        Assert.Equal(-1, command.FindTabIndexInCurrentRibbon(this.Application.Ribbon, control.ID));
        Assert.Equal(-1, command.FindGroupIndexInCurrentTab(tab, tab.ID));
        Assert.Equal(-1, command.FindCtrlIndexInCurrentGroup(group, group.ID));
        Assert.Equal(-1, command.GetTabIDPosition(group.ID));
        Assert.Equal(-1, command.GetGroupIDPosition(tab.ID));
        Assert.Equal(-1, command.GetCtrlIDPosition(tab.ID));
    }

    [Fact]
    public void QuickAccessCommandInsertsAtItsPositionAndRemovesById()
    {
        var toolbar = this.Application.Ribbon.QuickAccessControl;
        toolbar.insertControlAt(-1, EwRibbonControlType.kControlButton, "HostSave", out _);
        toolbar.insertControlAt(-1, EwRibbonControlType.kControlButton, "HostUndo", out _);
        var command = new QuickAccessCommand();
        try
        {
            // Position 1 places the command's control between the two host buttons; Unregister
            // then finds it by ID and leaves the host buttons in their order.
            QuickAccessCommand.Position = 1;
            Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Register());
        }
        finally
        {
            QuickAccessCommand.Position = -1;
        }

        var control = toolbar.Controls[1];
        Assert.Equal(("Quick", "QuickAccessCommand", "quick.png", "Runs the quick command"), (control.Caption, control.Command, control.ImagePath, control.ToolTip));
        Assert.Equal(3, toolbar.Controls.Count);

        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Unregister());
        Assert.Equal(new[] { "HostSave", "HostUndo" }, toolbar.Controls.ConvertAll(remaining => remaining.Command));
    }

    [Fact]
    public void QuickAccessCommandReusesTheControlOfItsCommand()
    {
        var toolbar = this.Application.Ribbon.QuickAccessControl;
        // A null entry and a control without a command come first, so the search for the command's
        // own control must pass over both; the count staying at 3 shows that the existing control
        // was reused and given the caption.
        toolbar.Controls.Add(null);
        toolbar.insertControlAt(-1, EwRibbonControlType.kControlButton, null, out _);
        var existing = toolbar.insertControlAt(-1, EwRibbonControlType.kControlButton, "QuickAccessCommand", out _);
        var command = new QuickAccessCommand();

        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Register());

        Assert.Equal(3, toolbar.Controls.Count);
        Assert.Same(existing, toolbar.Controls[2]);
        Assert.Equal("Quick", ((HostRibbonControl)existing).Caption);
    }

    [Fact]
    public void CaptionBarCommandAddsItsControlAndReadsThePressedButton()
    {
        this.Application.CaptionBar.addControl("HostSearch", out _);
        var command = new CaptionCommand();

        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Register());

        var control = this.Application.CaptionBar.Controls[1];
        Assert.Equal(("CaptionCommand", "Caption", "caption.png", "Runs the caption command", EwCaptionBarPushButtonStyle.kButtonDropDown), (control.Command, control.Caption, control.ImagePath, control.ToolTip, control.Style));
        // The four numbers are read as left, top, right and bottom, with the fraction dropped:
        // 10.7 becomes 10 and 110.2 becomes 110, giving width 110 - 10 = 100 and height 45 - 20 =
        // 25.
        this.Application.CommandManager.RunCommand("CaptionCommand 10.7 20 110.2 45");
        Assert.Equal(new Rectangle(10, 20, 100, 25), command.PressedButton);
        // Three numbers are too few and give Rectangle.Empty.
        this.Application.CommandManager.RunCommand("CaptionCommand 10 20 110");
        Assert.Equal(Rectangle.Empty, command.PressedButton);

        Assert.Equal(EwErrorCode.EW_NO_ERROR, command.Unregister());
        // Only the command's own control is removed; the host's control stays.
        Assert.Equal("HostSearch", Assert.Single(this.Application.CaptionBar.Controls).Command);
    }
}
