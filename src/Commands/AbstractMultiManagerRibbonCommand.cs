using System;
using System.Collections.Generic;
using System.Linq;
using EwAPI;
using ElectricalAddinSDK.General;

namespace ElectricalAddinSDK.Commands
{
  public abstract class AbstractMultiManagerRibbonCommand : AbstractCommand
  {

    private Dictionary<EwDialogManagerType, EwManagerDialogX> dictOfManagerDialog = new Dictionary<EwDialogManagerType, EwManagerDialogX>();

    /// <summary>
    /// Marker appended to the command string of each inserted control. A dialog type whose value is
    /// 3 and a CommandName of "MyCmd" give "MyCmd EwDialogManagerType=3", which
    /// GetCurrentEwDialogManagerType parses back on execution.
    /// </summary>
    const string DialogManagerTypeCommandStringParam = "EwDialogManagerType=";

    protected abstract EwDialogManagerType[] ListOfDialogManagerTypes { get; }

    /// <summary>
    /// Default buttons's size
    /// </summary>
    protected virtual EwRibbonButtonSize RibbonButtonSize { get; } = EwRibbonButtonSize.kButtonSizeUndefined;

    /// <summary>
    /// The tab name
    /// If parameter is a integer value, then this function try to find the tab by this ID
    /// </summary>
    protected abstract string RibbonTabSelector { get; }

    /// <summary>
    /// The group name
    /// If parameter is a integer value, then this function try to find the group by this ID
    /// </summary>
    protected abstract string RibbonGroupSelector { get; }

    /// <summary>
    /// Determines whether a separator is displayed on the left of the ribbon control
    /// </summary>
    protected virtual bool AddGroupSeparatorBefore { get; } = false;

    /// <summary>
    /// Execute the command for the dialog manager type given in the command parameters
    /// </summary>
    /// <param name="commandContextX">The command</param>
    /// <returns></returns>
    public override EwErrorCode execute(EwCommandContextX commandContextX)
    {
      // kEwDialogUnknown is passed when the command was not started from a control carrying the
      // dialog-type marker.
      return Execute(commandContextX, GetCurrentEwDialogManagerType());
    }

    public abstract EwErrorCode Execute(EwCommandContextX commandContextX, EwDialogManagerType ewDialogManagerType);

    /// <summary>
    /// Listens to the manager dialog of each type in ListOfDialogManagerTypes: its control is placed
    /// on that dialog's ribbon when the dialog opens and removed when it closes.
    /// </summary>
    public override EwErrorCode Register()
    {
      EwErrorCode ewErrorCode = base.Register();
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      foreach (EwDialogManagerType ewDialogManagerType in ListOfDialogManagerTypes)
      {
        EwManagerDialogX ewManagerDialogX = AddinContainer.Get<EwApplicationX>().getEwManagerDialogObject(ewDialogManagerType, out ewErrorCode);
        if (ewManagerDialogX == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
        ewManagerDialogX.dialogOpened += OnOpenManagerDialog;
        ewManagerDialogX.dialogClosed += OnCloseManagerDialog;
        dictOfManagerDialog[ewDialogManagerType] = ewManagerDialogX;
      }
      return EwErrorCode.EW_NO_ERROR;
    }

    public override EwErrorCode Unregister()
    {
      foreach (EwManagerDialogX ewManagerDialogX in dictOfManagerDialog.Values)
      {
        ewManagerDialogX.dialogOpened -= OnOpenManagerDialog;
        ewManagerDialogX.dialogClosed -= OnCloseManagerDialog;
      }
      dictOfManagerDialog.Clear();
      return base.Unregister();
    }

    /// <summary>
    /// Control's caption
    /// </summary>
    protected abstract string ControlCaption { get; }

    /// <summary>
    /// Control's tooltip
    /// </summary>
    protected virtual string Tooltip { get; }

    /// <summary>
    /// Control's icon
    /// </summary>
    protected abstract string ControlImagePath { get; }

    /// <summary>
    /// These hold the result of the most recent registration. They are shared by all dialog types
    /// handled by this instance, so with several dialogs open they refer to the last one opened.
    /// </summary>
    protected EwRibbonTabX CurrentTab { get; private set; }

    protected EwRibbonGroupX CurrentGroup { get; private set; }

    protected EwRibbonControlX CurrentControl { get; private set; }

    protected abstract EwRibbonControlType RibbonControlType { get; }

    /// <summary>
    /// Get EwDialogManagerType from AddinFramework command parameter
    /// </summary>
    /// <returns>EwDialogManagerType</returns>
    private EwDialogManagerType GetCurrentEwDialogManagerType()
    {
      EwCommandManagerX ewCommandManagerX =
          AddinContainer.Get<EwApplicationX>().getEwCommandManager(out EwErrorCode ewErrorCode);
      if (ewCommandManagerX == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return EwDialogManagerType.kEwDialogUnknown;
      Array parameters = (Array)ewCommandManagerX.getParameterList(out ewErrorCode);
      if (parameters == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return EwDialogManagerType.kEwDialogUnknown;
      // Takes the first parameter that starts with the marker and strips the marker. If no
      // parameter has it, the null result fails TryParse and the type becomes kEwDialogUnknown.
      if (!int.TryParse(((string[])parameters).ToList()
          .FirstOrDefault(p => p.StartsWith(DialogManagerTypeCommandStringParam))
          ?.Replace(DialogManagerTypeCommandStringParam, string.Empty), out int ewDialogValue)) return EwDialogManagerType.kEwDialogUnknown;
      // Numbers outside the enum map to kEwDialogUnknown rather than being cast to an undefined
      // value.
      if (!Enum.IsDefined(typeof(EwDialogManagerType), ewDialogValue)) return EwDialogManagerType.kEwDialogUnknown;
      return (EwDialogManagerType)ewDialogValue;
    }

    /// <summary>
    /// Overrides that do not call the base method skip placing the control on that dialog's ribbon.
    /// </summary>
    protected virtual void OnOpenManagerDialog(EwDialogManagerType ewDialogManagerType)
    {
      RegisterToRibbon(ewDialogManagerType);
    }

    /// <summary>
    /// Create the ribbon control
    /// </summary>
    private EwErrorCode RegisterToRibbon(EwDialogManagerType ewDialogManagerType)
    {
      // Tab, group and control are resolved in that order, and each is created if missing. The
      // first failing step's code is returned, so the Current* properties may have been updated
      // only partly.
      CurrentTab = GetRibbonTab(ewDialogManagerType, out EwErrorCode ewErrorCode);
      if (CurrentTab == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      CurrentGroup = GetRibbonGroup(ewDialogManagerType, CurrentTab, out ewErrorCode);
      if (CurrentGroup == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      CurrentControl = CurrentGroup.insertControl(GetPositionToInsertCtrl(ewDialogManagerType), RibbonControlType,
        // Add to the command string a dialog type value
          CommandName + $" {DialogManagerTypeCommandStringParam}{(int)ewDialogManagerType}", out ewErrorCode);
      if (CurrentControl == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      return DefineControlProperties(CurrentControl);
    }

    /// <summary>
    /// Overrides that do not call the base method leave the control, and any group or tab it
    /// emptied, on the ribbon.
    /// </summary>
    protected virtual void OnCloseManagerDialog(EwDialogManagerType ewDialogManagerType)
    {
      UnregisterFromRibbon(ewDialogManagerType);
    }

    private EwRibbonTabX GetRibbonTab(EwDialogManagerType ewDialogManagerType, out EwErrorCode ewErrorCode)
    {
      EwRibbonX ribbon = GetRibbon(ewDialogManagerType, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return null;
      int indexOfTabRibbon = GetIndexOfRibbonTab(ewDialogManagerType, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return null;
      EwRibbonTabX currentTab;
      // A tab is inserted only when no tab with this caption exists. Otherwise the existing tab is
      // reused, so several commands can share one tab.
      if (indexOfTabRibbon == -1)
        currentTab = ribbon.insertTab(RibbonTabSelector, GetPositionToInsertTab(ewDialogManagerType), out ewErrorCode);
      else
        currentTab = ribbon.getTabAt(indexOfTabRibbon, out ewErrorCode);
      return currentTab;
    }

    private int GetIndexOfRibbonTab(EwDialogManagerType ewDialogManagerType, out EwErrorCode ewErrorCode)
    {
      EwRibbonX ribbon = GetRibbon(ewDialogManagerType, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
      // A selector that parses as an integer is always matched against tab IDs, never captions, so
      // a tab captioned "12" cannot be found by caption.
      bool isId = int.TryParse(RibbonTabSelector, out int tabID);
      for (int indexTab = 0; indexTab < ribbon.getTabCount(out ewErrorCode); indexTab++)
      {
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        EwRibbonTabX tab = ribbon.getTabAt(indexTab, out ewErrorCode);
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        if (isId)
        {
          int nId = tab.getID(out ewErrorCode);
          if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
          if (nId == tabID) return indexTab;
        }
        else
        {
          string caption = tab.getCaption(out ewErrorCode);
          if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
          if (caption == RibbonTabSelector) return indexTab;
        }
      }
      // An ID selector must name an existing tab. Only caption selectors can return -1 and lead to
      // a new tab being created.
      if (isId) throw new InvalidOperationException("Cannot find ribbon tab by this ID");
      return -1;
    }

    private EwRibbonGroupX GetRibbonGroup(EwDialogManagerType ewDialogManagerType, EwRibbonTabX ewRibbonTab, out EwErrorCode ewErrorCode)
    {
      int indexOfGroupRibbon = GetIndexOfRibbonGroup(ewRibbonTab, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return null;
      EwRibbonGroupX currentGroup;
      if (indexOfGroupRibbon == -1)
      {
        // A negative group position appends the group at the end of the tab. Zero or more inserts
        // it at that index.
        if (GetPositionToInsertGroup(ewDialogManagerType) < 0)
          currentGroup = ewRibbonTab.addGroup(RibbonGroupSelector, out ewErrorCode);
        else
          currentGroup = ewRibbonTab.insertGroup(RibbonGroupSelector, GetPositionToInsertGroup(ewDialogManagerType), out ewErrorCode);
      }
      else
        currentGroup = ewRibbonTab.getGroupAt(indexOfGroupRibbon, out ewErrorCode);
      return currentGroup;
    }

    private int GetIndexOfRibbonGroup(EwRibbonTabX ewRibbonTab, out EwErrorCode ewErrorCode)
    {
      if (ewRibbonTab == null) throw new ArgumentNullException(nameof(ewRibbonTab));
      bool isId = int.TryParse(RibbonGroupSelector, out int groupID);
      for (int indexGroup = 0; indexGroup < ewRibbonTab.getGroupCount(out ewErrorCode); indexGroup++)
      {
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        EwRibbonGroupX group = ewRibbonTab.getGroupAt(indexGroup, out ewErrorCode);
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        if (isId)
        {
          int nId = group.getID(out ewErrorCode);
          if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
          if (nId == groupID) return indexGroup;
        }
        else
        {
          string caption = group.getCaption(out ewErrorCode);
          if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
          if (caption == RibbonGroupSelector) return indexGroup;
        }
      }
      if (isId) throw new InvalidOperationException("Impossible to find ribbon group by this ID");
      return -1;
    }

    private int GetIndexOfRibbonControl(EwRibbonGroupX ewRibbonGroup, out EwErrorCode ewErrorCode)
    {
      if (ewRibbonGroup == null) throw new ArgumentNullException(nameof(ewRibbonGroup));
      for (int indexCtrl = 0; indexCtrl < ewRibbonGroup.getControlCount(out ewErrorCode); indexCtrl++)
      {
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        EwRibbonControlX control = ewRibbonGroup.getControlAt(indexCtrl, out ewErrorCode);
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        string caption = control.getCaption(out ewErrorCode);
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return -1;
        // The control is matched only by caption. ControlCaption must therefore return the same
        // text at close as at open, and the first control with that caption is the one removed.
        if (caption == ControlCaption) return indexCtrl;
      }
      return -1;
    }

    /// <summary>
    /// Delete the ribbon control
    /// </summary>
    private EwErrorCode UnregisterFromRibbon(EwDialogManagerType ewDialogManagerType)
    {
      // A tab or group that is missing is not created here: there is nothing to remove.
      if (GetIndexOfRibbonTab(ewDialogManagerType, out EwErrorCode ewErrorCode) == -1 || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      EwRibbonTabX ewRibbonTab = GetRibbonTab(ewDialogManagerType, out ewErrorCode);
      if (ewRibbonTab == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      if (GetIndexOfRibbonGroup(ewRibbonTab, out ewErrorCode) == -1 || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      EwRibbonGroupX ewRibbonGroupX = GetRibbonGroup(ewDialogManagerType, ewRibbonTab, out ewErrorCode);
      if (ewRibbonGroupX == null || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      int indexOfControlRibbon = GetIndexOfRibbonControl(ewRibbonGroupX, out ewErrorCode);
      // If the control is not in the group, nothing is removed and the lookup's code is returned.
      if (indexOfControlRibbon == -1 || ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      ewErrorCode = ewRibbonGroupX.removeControl(indexOfControlRibbon);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      int controlCount = ewRibbonGroupX.getControlCount(out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      // The group is removed only once its last control is gone, and the tab only once its last
      // group is gone.
      if (controlCount > 0) return EwErrorCode.EW_NO_ERROR;
      // The group index is looked up again by selector rather than reused from before the control
      // was removed.
      int indexOfGroupRibbon = GetIndexOfRibbonGroup(ewRibbonTab, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      ewErrorCode = ewRibbonTab.removeGroup(indexOfGroupRibbon);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      int groupCount = ewRibbonTab.getGroupCount(out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      if (groupCount > 0) return EwErrorCode.EW_NO_ERROR;
      int indexOfTabRibbon = GetIndexOfRibbonTab(ewDialogManagerType, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      EwRibbonX ewRibbon = GetRibbon(ewDialogManagerType, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      ewErrorCode = ewRibbon.removeTab(indexOfTabRibbon);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      return EwErrorCode.EW_NO_ERROR;
    }

    /// <summary>
    /// Control the ribbon manager using OpenDialog to find ribbon tab
    /// </summary>
    /// <param name="ewDialogManagerType">Type of Ewire main dialog manager</param>
    /// <param name="ewErrorCode">Error code</param>
    /// <returns>The current ribbon manager</returns>
    protected virtual EwRibbonX GetRibbon(EwDialogManagerType ewDialogManagerType, out EwErrorCode ewErrorCode)
    {
      // kEwDialogUnknown selects the application's main ribbon. Any other type selects the ribbon
      // of that manager dialog.
      if (ewDialogManagerType == EwDialogManagerType.kEwDialogUnknown)
      {
        var ribbon = AddinContainer.Get<EwApplicationX>().getEwRibbon(out ewErrorCode);
        return ewErrorCode == EwErrorCode.EW_NO_ERROR ? ribbon : null;
      }
      var ewApplicationX = AddinContainer.Get<EwApplicationX>();
      if (ewApplicationX == null)
      {
        // The application is looked up in AddinContainer, so it must have been registered from
        // this add-in's assembly.
        ewErrorCode = EwErrorCode.EW_OBJECT_NOT_FOUND;
        return null;
      }

      var ewManagerDialogX = ewApplicationX.getEwManagerDialogObject(ewDialogManagerType, out ewErrorCode);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return null;
      EwRibbonX ribbonManager = ewManagerDialogX.getEwRibbon(out ewErrorCode);
      return ewErrorCode == EwErrorCode.EW_NO_ERROR ? ribbonManager : null;
    }

    /// <summary>
    /// Define the position where to insert the tab
    /// </summary>
    protected virtual int GetPositionToInsertTab(EwDialogManagerType ewDialogManagerType)
    {
      // The default of -1 is passed unchanged to insertTab.
      return -1;
    }

    /// <summary>
    /// Define the position where to insert the group
    /// </summary>
    protected virtual int GetPositionToInsertGroup(EwDialogManagerType ewDialogManagerType)
    {
      // Any negative value makes GetRibbonGroup append the group instead of inserting it.
      return -1;
    }

    /// <summary>
    /// Define the position where to insert the control
    /// </summary>
    protected virtual int GetPositionToInsertCtrl(EwDialogManagerType ewDialogManagerType)
    {
      return -1;
    }

    protected EwRibbonTabX GetCurrentTab(EwDialogManagerType ewDialogManagerType, out EwErrorCode ewErrorCode)
    {
      return GetRibbonTab(ewDialogManagerType, out ewErrorCode);
    }

    /// <summary>
    /// Return group of the current tab using OpenDialog
    /// </summary>
    /// <param name="ewErrorCode">Error code</param>
    /// <returns>Ribbon group</returns>
    protected EwRibbonGroupX GetCurrentTabGroup(EwDialogManagerType ewDialogManagerType, out EwErrorCode ewErrorCode)
    {
      EwRibbonTabX tab = GetCurrentTab(ewDialogManagerType, out ewErrorCode);
      if (tab == null) return null;
      return GetRibbonGroup(ewDialogManagerType, tab, out ewErrorCode);
    }

    /// <summary>
    /// Find Index in current tab of ribbon using OpenDialog
    /// </summary>
    /// <param name="targetRibbon">Current ribbon</param>
    /// <param name="nID">ID of tab</param>
    /// <returns>Index of tab</returns>
    public int FindTabIndexInCurrentRibbon(EwRibbonX targetRibbon, int nID)
    {
      // Error codes are discarded here. The result is -1 only when no tab has the ID.
      for (int nTab = 0; nTab < targetRibbon.getTabCount(out _); nTab++)
      {
        if (targetRibbon.getTabAt(nTab, out _).getID(out _) == nID)
        {
          return nTab;
        }
      }
      return -1;
    }

    /// <summary>
    /// Find Index in current tab of group using OpenDialog
    /// </summary>
    /// <param name="targetTab">Current tab</param>
    /// <param name="nID">ID of group</param>
    /// <returns>Index of group</returns>
    public int FindGroupIndexInCurrentTab(EwRibbonTabX targetTab, int nID)
    {
      for (int nGroup = 0; nGroup < targetTab.getGroupCount(out _); nGroup++)
      {
        if (targetTab.getGroupAt(nGroup, out _).getID(out _) == nID)
        {
          return nGroup;
        }
      }
      return -1;
    }

    /// <summary>
    /// Find Index in current group of ribbon using OpenDialog
    /// </summary>
    /// <param name="targetGroup">Current group</param>
    /// <param name="nID">ID of Control</param>
    /// <returns>Index of Control</returns>
    public int FindCtrlIndexInCurrentGroup(EwRibbonGroupX targetGroup, int nID)
    {
      for (int nCtrl = 0; nCtrl < targetGroup.getControlCount(out _); nCtrl++)
      {
        if (targetGroup.getControlAt(nCtrl, out _).getID(out _) == nID)
        {
          return nCtrl;
        }
      }
      return -1;
    }

    /// <summary>
    /// Get ID position of group in the current tab control using OpenDialog
    /// </summary>
    /// <param name="nID">ID of Control</param>
    /// <returns>ID position</returns>
    protected int GetGroupIDPosition(EwDialogManagerType ewDialogManagerType, int nID)
    {
      // GetCurrentTab goes through GetRibbonTab, so a missing tab is created by this lookup.
      EwRibbonTabX tab = GetCurrentTab(ewDialogManagerType, out _);
      if (tab == null) return -1;
      int index = FindGroupIndexInCurrentTab(tab, nID);
      if (index == -1) return -1;
      return index;
    }

    /// <summary>
    /// Get ID position of ctrl in the current tab control using OpenDialog
    /// </summary>
    /// <param name="nID">ID of Control</param>
    /// <returns>ID position</returns>
    protected int GetCtrlIDPosition(EwDialogManagerType ewDialogManagerType, int nID)
    {
      EwRibbonGroupX group = GetCurrentTabGroup(ewDialogManagerType, out _);
      if (group == null) return -1;
      int index = FindCtrlIndexInCurrentGroup(group, nID);
      if (index == -1) return -1;
      return index;
    }

    /// <summary>
    /// Define control's properties
    /// </summary>
    protected virtual EwErrorCode DefineControlProperties(EwRibbonControlX currentControl)
    {
      // The caption is set first because GetIndexOfRibbonControl later finds the control by it.
      if (currentControl == null) return EwErrorCode.EW_BAD_INPUTS;
      EwErrorCode ewErrorCode = currentControl.setCaption(ControlCaption);
      if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      string iconImagePath = ControlImagePath;
      // Icon and tooltip are applied only when non-empty.
      if (!string.IsNullOrEmpty(iconImagePath))
      {
        ewErrorCode = currentControl.setIconFromImage(iconImagePath, RibbonButtonSize, 0x00FFFFFF);
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      }
      if (!string.IsNullOrEmpty(Tooltip))
      {
        ewErrorCode = currentControl.setToolTip(Tooltip);
        if (ewErrorCode != EwErrorCode.EW_NO_ERROR) return ewErrorCode;
      }
      // The separator flag is always written, so the default false clears any separator the
      // control had.
      ewErrorCode = currentControl.setBeginGroup(AddGroupSeparatorBefore);
      return ewErrorCode;
    }
  }
}
