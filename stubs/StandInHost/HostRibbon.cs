// Stand-in for the host application's side of the interop API: a plain in-memory host that lets
// the SDK's code run. Compiled as source into the tests and the example, never into the SDK.
namespace StandInHost
{
    using System;
    using System.Collections.Generic;
    using EwAPI;
    using EwAPI.Base;

    /// <summary>
    /// What tabs, groups and controls share: an ID unique in the host, and a caption.
    /// </summary>
    public abstract class HostRibbonItem
    {
        private static int lastID;

        protected HostRibbonItem(string caption)
        {
            this.ID = ++lastID;
            this.Caption = caption;
        }

        public int ID { get; }

        public string Caption { get; private set; }

        public int getID(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.ID;
        }

        public string getCaption(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Caption;
        }

        public EwErrorCode setCaption(string caption) => Set(() => this.Caption = caption);

        internal static EwErrorCode Set(Action set)
        {
            set();
            return EwErrorCode.EW_NO_ERROR;
        }

        /// <summary>
        /// Inserts at the position, or at the end for a position out of the list.
        /// </summary>
        internal static T Insert<T>(List<T> items, int position, T item, out EwErrorCode errorCode)
        {
            items.Insert(position < 0 || position > items.Count ? items.Count : position, item);
            errorCode = EwErrorCode.EW_NO_ERROR;
            return item;
        }

        internal static T At<T>(List<T> items, int index, out EwErrorCode errorCode) where T : class
        {
            errorCode = index < 0 || index >= items.Count ? EwErrorCode.EW_INVALID_INDEX : EwErrorCode.EW_NO_ERROR;
            return errorCode == EwErrorCode.EW_NO_ERROR ? items[index] : null;
        }

        internal static EwErrorCode RemoveAt<T>(List<T> items, int index)
        {
            if (index < 0 || index >= items.Count)
            {
                return EwErrorCode.EW_INVALID_INDEX;
            }

            items.RemoveAt(index);
            return EwErrorCode.EW_NO_ERROR;
        }
    }

    public class HostRibbon : EwRibbonX
    {
        public List<HostRibbonTab> Tabs { get; } = new List<HostRibbonTab>();

        public HostQuickAccessControl QuickAccessControl { get; } = new HostQuickAccessControl();

        /// <summary>
        /// How many times the layout was recalculated.
        /// </summary>
        public int LayoutCount { get; private set; }

        public int getTabCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Tabs.Count;
        }

        public EwRibbonTabX getTabAt(int index, out EwErrorCode errorCode) => HostRibbonItem.At(this.Tabs, index, out errorCode);

        public EwRibbonTabX insertTab(string caption, int position, out EwErrorCode errorCode) => HostRibbonItem.Insert(this.Tabs, position, new HostRibbonTab(caption), out errorCode);

        public EwErrorCode removeTab(int index) => HostRibbonItem.RemoveAt(this.Tabs, index);

        public EwRibbonQuickAccessControlX getQuickAccessControl(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.QuickAccessControl;
        }

        public void recalcLayout()
        {
            this.LayoutCount++;
        }
    }

    public class HostRibbonTab : HostRibbonItem, EwRibbonTabX
    {
        public HostRibbonTab(string caption)
            : base(caption)
        {
        }

        public List<HostRibbonGroup> Groups { get; } = new List<HostRibbonGroup>();

        public int getGroupCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Groups.Count;
        }

        public EwRibbonGroupX getGroupAt(int index, out EwErrorCode errorCode) => At(this.Groups, index, out errorCode);

        public EwRibbonGroupX addGroup(string caption, out EwErrorCode errorCode) => this.insertGroup(caption, -1, out errorCode);

        public EwRibbonGroupX insertGroup(string caption, int position, out EwErrorCode errorCode) => Insert(this.Groups, position, new HostRibbonGroup(caption), out errorCode);

        public EwErrorCode removeGroup(int index) => RemoveAt(this.Groups, index);
    }

    public class HostRibbonGroup : HostRibbonItem, EwRibbonGroupX
    {
        public HostRibbonGroup(string caption)
            : base(caption)
        {
        }

        public List<HostRibbonControl> Controls { get; } = new List<HostRibbonControl>();

        public int getControlCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Controls.Count;
        }

        public EwRibbonControlX getControlAt(int index, out EwErrorCode errorCode) => At(this.Controls, index, out errorCode);

        public EwRibbonControlX insertControl(int position, EwRibbonControlType controlType, string command, out EwErrorCode errorCode) => Insert(this.Controls, position, new HostRibbonControl(controlType, command), out errorCode);

        public EwErrorCode removeControl(int index) => RemoveAt(this.Controls, index);
    }

    public class HostQuickAccessControl : EwRibbonQuickAccessControlX
    {
        public List<HostRibbonControl> Controls { get; } = new List<HostRibbonControl>();

        public int getControlCount(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Controls.Count;
        }

        public EwRibbonControlX getControlAt(int index, out EwErrorCode errorCode) => HostRibbonItem.At(this.Controls, index, out errorCode);

        public EwRibbonControlX insertControlAt(int position, EwRibbonControlType controlType, string command, out EwErrorCode errorCode) => HostRibbonItem.Insert(this.Controls, position, new HostRibbonControl(controlType, command), out errorCode);

        public EwErrorCode removeControlAt(int index) => HostRibbonItem.RemoveAt(this.Controls, index);
    }

    public class HostRibbonControl : HostRibbonItem, EwRibbonControlX
    {
        public HostRibbonControl(EwRibbonControlType controlType, string command)
            : base(null)
        {
            this.ControlType = controlType;
            this.Command = command;
        }

        public EwRibbonControlType ControlType { get; }

        public string Command { get; }

        public string ImagePath { get; private set; }

        public EwRibbonButtonSize ButtonSize { get; private set; }

        public string ToolTip { get; private set; }

        public bool BeginGroup { get; private set; }

        public string getCommand(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Command;
        }

        public EwErrorCode setIconFromImage(string imagePath, EwRibbonButtonSize size, uint transparentColor) => Set(() => (this.ImagePath, this.ButtonSize) = (imagePath, size));

        public EwErrorCode setToolTip(string toolTip) => Set(() => this.ToolTip = toolTip);

        public EwErrorCode setBeginGroup(bool beginGroup) => Set(() => this.BeginGroup = beginGroup);
    }
}
