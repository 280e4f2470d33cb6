using EwAPI;
using System;
using ElectricalAddinSDK.General;
using System.Drawing;
using System.Drawing.Imaging;

namespace ElectricalAddinSDK.Commands
{
    /// <summary>
    /// Base class to implement commands that would add there icon to the Ribbon.
    /// This class hanldle creation of the command on the Ribbon, but the implementation of the command is done is Execute function.
    /// </summary>
    public abstract class AbstractRibbonCommand : AbstractCommand
    {
        #region Properties
        /// <summary>
        /// Selector of the tab where the control will be added to the Ribbon. 
        /// To find the selector that correspond to a Cydedor Tab, you can use Add-In Resource Finder.
        /// </summary>
        protected abstract string RibbonTabSelector { get; }
        /// <summary>
        /// Selector of the group where the control will be added to the Ribbon.
        /// To find the selector that correspond to a Cydedor group, you can use Add-In Resource Finder.
        /// </summary>
        protected abstract string RibbonGroupSelector { get; }

        /// <summary>
        /// Text that will be displayed with the control icon.
        /// </summary>
        protected abstract string ControlCaption { get; }
        /// <summary>
        /// Image that will be displayed for the control on the ribbon. Use the path to the image to load the image from an image on the disk.
        /// </summary>
        protected abstract string ControlImagePath { get; }
        /// <summary>
        /// Determine how this control will be displayed in the Ribbon.
        /// </summary>
        protected abstract EwRibbonControlType RibbonControlType { get; }

        /// <summary>
        /// When true, add a vertical separator in the ribbon.
        /// </summary>
        protected virtual bool AddGroupSeparatorBefore { get { return false; } }

        /// <summary>
        /// Text that will be displayed in infotip for the control.
        /// </summary>
        protected virtual string Tooltip { get { return null; } }

        /// <summary>
        /// Size of the icon for the control displayed on the ribbon.
        /// </summary>
        protected virtual EwRibbonButtonSize RibbonButtonSize { get; } = EwRibbonButtonSize.kButtonSizeUndefined;

        /// <summary>
        /// Tab that was created or found on the Ribbon by this command.
        /// </summary>
        protected EwRibbonTabX CurrentTab { get; private set; }

        /// <summary>
        /// Group that was created or found on the Ribbon by this command.
        /// </summary>
        protected EwRibbonGroupX CurrentGroup { get; private set; }

        /// <summary>
        /// Control that was created or loaded on the Ribbon by this command.
        /// </summary>
        protected EwRibbonControlX CurrentControl { get; private set; }

        #endregion Properties

        #region Lifecycle
        /// <summary>
        /// Constructor.
        /// </summary>
        protected AbstractRibbonCommand()
        {
        }
        #endregion Lifecycle

        #region Interface
        /// <summary>
        /// Scans tabs in ribbon order and returns the first whose ID equals nID, or -1 when none
        /// match. Error codes from the host calls are not checked here.
        /// </summary>
        public int FindTabIndexInCurrentRibbon(EwRibbonX targetRibbon, int nID)
        {
            EwErrorCode ewErrorCode;
            for (int indexTab = 0; indexTab < targetRibbon.getTabCount(out ewErrorCode); indexTab++)
            {
                if (targetRibbon.getTabAt(indexTab, out ewErrorCode).getID(out ewErrorCode) == nID)
                {
                    return indexTab;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same scan as the tab search, over the groups of one tab; -1 when no group carries nID.
        /// </summary>
        public int FindGroupIndexInCurrentTab(EwRibbonTabX targetTab, int nID)
        {
            EwErrorCode ewErrorCode;
            for (int indexGroup = 0; indexGroup < targetTab.getGroupCount(out ewErrorCode); indexGroup++)
            {
                if (targetTab.getGroupAt(indexGroup, out ewErrorCode).getID(out ewErrorCode) == nID)
                {
                    return indexGroup;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same scan over the controls of one group; -1 when no control carries nID.
        /// </summary>
        public int FindCtrlIndexInCurrentGroup(EwRibbonGroupX targetGroup, int nID)
        {
            EwErrorCode ewErrorCode;
            for (int indexCtrl = 0; indexCtrl < targetGroup.getControlCount(out ewErrorCode); indexCtrl++)
            {
                if (targetGroup.getControlAt(indexCtrl, out ewErrorCode).getID(out ewErrorCode) == nID)
                {
                    return indexCtrl;
                }
            }
            return -1;
        }

        /// <summary>
        /// Register to the Ribbon
        /// </summary>
        /// <returns>EW_NO_ERROR in case of success, otherwise it returns an Cydedor error code.</returns>
        public override EwErrorCode Register()
        {
            // The base registration runs first; if it fails, nothing is added to the ribbon.
            EwErrorCode ewErrorCode = base.Register();
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            return RegisterToRibbon();
        }

        /// <summary>
        /// Unregister from the Ribbon
        /// </summary>
        /// <returns>EW_NO_ERROR in case of success, otherwise it returns an Cydedor error code.</returns>
        public override EwErrorCode Unregister()
        {
            // The base unregistration runs first; if it fails, the ribbon is left untouched.
            EwErrorCode ewErrorCode = base.Unregister();
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            return UnregisterFromRibbon();
        }

        /// <summary>
        /// Get the current Ribbon
        /// </summary>
        /// <param name="ewErrorCode">Return the Cydedor error code in case of error. There is no error otherwise.</param>
        /// <returns>EwRibbonX object in case of success, otherwise: null.</returns>
        protected internal virtual EwRibbonX GetRibbon(out EwErrorCode ewErrorCode)
        {
            // A null ribbon always comes with a non-success code, so callers may test either one.
            EwRibbonX ewRibbon = AddinContainer.Get<EwApplicationX>().getEwRibbon(out ewErrorCode);
            return ewErrorCode == EwErrorCode.EW_NO_ERROR ? ewRibbon : null;
        }

        /// <summary>
        /// Compute the position for the tab that will be added to the Ribbon.
        /// </summary>
        /// <returns>QTab position in the Ribbon.</returns>
        protected virtual int GetPositionToInsertTab()
        {
            // The value -1 is passed to the host insertTab as the position when the tab must be
            // created.
            return -1;
        }

        /// <summary>
        /// Compute the position for the group that will be added to the Ribon.
        /// </summary>
        /// <returns>Group position in the Ribbon.</returns>
        protected virtual int GetPositionToInsertGroup()
        {
            // Any negative value makes GetRibbonGroup append the group with addGroup instead of
            // inserting it at a position.
            return -1;
        }

        /// <summary>
        /// Compute the position for the control that will be added to the Ribon.
        /// </summary>
        /// <returns>Control position in the Ribbon.</returns>
        protected virtual int GetPositionToInsertCtrl()
        {
            // Passed straight to insertControl as the position for the new control.
            return -1;
        }

        /// <summary>
        /// This may create the tab when it is missing, because GetRibbonTab inserts tabs it cannot
        /// find.
        /// </summary>
        protected EwRibbonTabX GetCurrentTab(out EwErrorCode ewErrorCode)
        {
            return GetRibbonTab(out ewErrorCode);
        }

        /// <summary>
        /// Like GetCurrentTab, this may create the tab and the group when they are missing.
        /// </summary>
        protected EwRibbonGroupX GetCurrentTabGroup(out EwErrorCode ewErrorCode)
        {
            EwRibbonTabX currentTab = GetCurrentTab(out ewErrorCode);
            if (currentTab == null)
            {
                return null;
            }

            return GetRibbonGroup(currentTab, out ewErrorCode);
        }

        /// <summary>
        /// Returns -1 when the ribbon cannot be fetched or no tab has this ID.
        /// </summary>
        protected int GetTabIDPosition(int nID)
        {
            EwRibbonX currTopRibbon;
            int nTabInd;
            EwErrorCode ewErrorCode;
            currTopRibbon = GetRibbon(out ewErrorCode);
            if (currTopRibbon == null)
            {
                return -1;
            }
            nTabInd = FindTabIndexInCurrentRibbon(currTopRibbon, nID);
            if (nTabInd == -1)
            {
                return -1;
            }
            return nTabInd;
        }
        /// <summary>
        /// Looks in the current tab (creating it if it is missing); returns -1 when nothing is
        /// found.
        /// </summary>
        protected int GetGroupIDPosition(int nID)
        {
            EwRibbonTabX currentTab;
            int nGroupInd;
            EwErrorCode ewErrorCode;
            currentTab = GetCurrentTab(out ewErrorCode);
            if (currentTab == null)
            {
                return -1;
            }
            nGroupInd = FindGroupIndexInCurrentTab(currentTab, nID);
            if (nGroupInd == -1)
            {
                return -1;
            }
            return nGroupInd;
        }
        /// <summary>
        /// Looks in the current group (creating the tab and group if they are missing); returns -1
        /// when nothing is found.
        /// </summary>
        protected int GetCtrlIDPosition(int nID)
        {
            EwRibbonGroupX currentGroup;
            int nCtrlInd;
            EwErrorCode ewErrorCode;
            currentGroup = GetCurrentTabGroup(out ewErrorCode);
            if (currentGroup == null)
            {
                return -1;
            }
            nCtrlInd = FindCtrlIndexInCurrentGroup(currentGroup, nID);
            if (nCtrlInd == -1)
            {
                return -1;
            }
            return nCtrlInd;
        }
        #endregion Interface

        #region ProtectedMethods
        /// <summary>
        /// Steps run in order and stop at the first host error. Image and tooltip are skipped when
        /// they are null or empty, so only the caption and separator are always set.
        /// </summary>
        protected virtual EwErrorCode DefineControlProperties(EwRibbonControlX currentControl)
        {
            if (currentControl == null)
            {
                return EwErrorCode.EW_BAD_INPUTS;
            }

            EwErrorCode ewErrorCode = currentControl.setCaption(ControlCaption);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            var userImagePath = ControlImagePath;
            if (!string.IsNullOrEmpty(userImagePath))
            {
                // The third argument is the colour value 16777215 (0xFFFFFF), passed unchanged to
                // the host.
                ewErrorCode = currentControl.setIconFromImage(userImagePath, RibbonButtonSize, 16777215u);
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return ewErrorCode;
                }
            }

            if (!string.IsNullOrEmpty(Tooltip))
            {
                ewErrorCode = currentControl.setToolTip(Tooltip);
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return ewErrorCode;
                }
            }

            // This step always runs, so a control with no image and no tooltip still gets its
            // separator setting.
            ewErrorCode = currentControl.setBeginGroup(AddGroupSeparatorBefore);
            return ewErrorCode;
        }

        /// <summary>
        /// The tab comes before the group and the group before the control, and each is stored on
        /// the command. If a step fails, the properties set so far keep their values.
        /// </summary>
        private EwErrorCode RegisterToRibbon()
        {
            EwErrorCode ewErrorCode;
            CurrentTab = GetRibbonTab(out ewErrorCode);
            if (CurrentTab == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            CurrentGroup = GetRibbonGroup(CurrentTab, out ewErrorCode);
            if (CurrentGroup == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            // Every Register call inserts a new control; no check is made for an existing one with
            // the same caption.
            CurrentControl = CurrentGroup.insertControl(GetPositionToInsertCtrl(), RibbonControlType, CommandName, out ewErrorCode);

            if (CurrentControl == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            return DefineControlProperties(CurrentControl);
        }

        private EwRibbonTabX GetRibbonTab(out EwErrorCode ewErrorCode)
        {
            EwRibbonX ewRibbon = GetRibbon(out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return null;
            }

            int indexRibbonTab = GetIndexOfRibbonTab(out ewErrorCode);

            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return null;
            }

            // An index of -1 means no tab matched, so the tab is inserted using the selector text.
            // Otherwise the existing tab is reused.
            return indexRibbonTab == -1 ? ewRibbon.insertTab(RibbonTabSelector, GetPositionToInsertTab(), out ewErrorCode) : ewRibbon.getTabAt(indexRibbonTab, out ewErrorCode);
        }

        /// <summary>
        /// Extends to implementations can present their own logic to find tab.
        /// </summary>
        /// <param name="ewErrorCode">Return the Cydedor error code in case of error. There is no error otherwise.</param>
        /// <returns>Index of the Tab by this command. -1 in such tab has not been found.</returns>
        private int GetIndexOfRibbonTab(out EwErrorCode ewErrorCode)
        {
            EwRibbonX ewRibbon = GetRibbon(out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return -1;
            }

            // A selector that parses as an int is matched against tab IDs; any other selector is
            // matched against captions. For example, "42" matches ID 42 and never a tab captioned
            // "42".
            bool isSelectorID = int.TryParse(RibbonTabSelector, out int selectorID);

            // find Tab by its index
            for (int indexTab = 0; indexTab < ewRibbon.getTabCount(out ewErrorCode); indexTab++)
            {
                // getTabCount reports its error through the same variable, so it is checked at the
                // top of each pass.
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                var ewRibbonTab = ewRibbon.getTabAt(indexTab, out ewErrorCode);

                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                if (isSelectorID)
                {
                    int xID = ewRibbonTab.getID(out ewErrorCode);

                    if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    {
                        return -1;
                    }

                    if (xID == selectorID)
                    {
                        return indexTab;
                    }
                }
                else
                {
                    string strCaption = ewRibbonTab.getCaption(out ewErrorCode);

                    if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    {
                        return -1;
                    }

                    if (strCaption == RibbonTabSelector)
                    {
                        return indexTab;
                    }
                }
            }

            // A missing numeric ID throws instead of returning -1, because a tab cannot be created
            // from an ID. A missing caption returns -1 so the caller creates the tab.
            if (isSelectorID)
            {
                throw new InvalidOperationException("Cannot find ribbon tab by this ID");
            }

            return -1;
        }

        private EwRibbonGroupX GetRibbonGroup(EwRibbonTabX ewRibbonTab, out EwErrorCode ewErrorCode)
        {
            int indexOfRibbonGroup = GetIndexOfRibbonGroup(ewRibbonTab, out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return null;
            }

            EwRibbonGroupX retGroup;
            if (indexOfRibbonGroup == -1)
            {
                // GetPositionToInsertGroup is called twice, so an override should return the same
                // value both times.
                if (GetPositionToInsertGroup() < 0)
                {
                    retGroup = ewRibbonTab.addGroup(RibbonGroupSelector, out ewErrorCode);
                }
                else
                {
                    retGroup = ewRibbonTab.insertGroup(RibbonGroupSelector, GetPositionToInsertGroup(), out ewErrorCode);
                }
            }
            else
            {
                retGroup = ewRibbonTab.getGroupAt(indexOfRibbonGroup, out ewErrorCode);
            }

            return retGroup;
        }

        private int GetIndexOfRibbonGroup(EwRibbonTabX ewRibbonTab, out EwErrorCode ewErrorCode)
        {
            if (ewRibbonTab == null)
            {
                throw new ArgumentNullException(nameof(ewRibbonTab));
            }

            // Uses the same ID or caption rule as the tab lookup: numeric selectors match IDs, and
            // all others match captions.
            bool isSelectorID = int.TryParse(RibbonGroupSelector, out int selectorID);

            for (int indexGroup = 0; indexGroup < ewRibbonTab.getGroupCount(out ewErrorCode); indexGroup++)
            {
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                var ewRibbonGroup = ewRibbonTab.getGroupAt(indexGroup, out ewErrorCode);

                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                if (isSelectorID)
                {
                    int xID = ewRibbonGroup.getID(out ewErrorCode);

                    if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    {
                        return -1;
                    }

                    if (xID == selectorID)
                    {
                        return indexGroup;
                    }
                }
                else
                {
                    string strCaption = ewRibbonGroup.getCaption(out ewErrorCode);

                    if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                    {
                        return -1;
                    }

                    if (strCaption == RibbonGroupSelector)
                    {
                        return indexGroup;
                    }
                }
            }

            // A missing numeric group ID throws; a missing caption returns -1 so the group is
            // created.
            if (isSelectorID)
            {
                throw new InvalidOperationException("Impossible to find ribbon group by this ID");
            }

            return -1;
        }

        /// <summary>
        /// Controls are found only by caption, so the first control whose caption equals
        /// ControlCaption is the one removed.
        /// </summary>
        private int GetIndexOfRibbonControl(EwRibbonGroupX ewRibbonGroup, out EwErrorCode ewErrorCode)
        {
            if (ewRibbonGroup == null)
            {
                throw new ArgumentNullException(nameof(ewRibbonGroup));
            }

            // find control by its index
            for (int indexCtrl = 0; indexCtrl < ewRibbonGroup.getControlCount(out ewErrorCode); indexCtrl++)
            {
                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                EwRibbonControlX currentCtrl = ewRibbonGroup.getControlAt(indexCtrl, out ewErrorCode);

                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                string strCaption = currentCtrl.getCaption(out ewErrorCode);

                if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
                {
                    return -1;
                }

                if (strCaption == ControlCaption)
                {
                    return indexCtrl;
                }
            }

            return -1;
        }

        /// <summary>
        /// Removes this command's control, then the group once it is empty, then the tab once it is
        /// empty. Each stage stops early while something remains. Finding the tab or group may
        /// create it first.
        /// </summary>
        private EwErrorCode UnregisterFromRibbon()
        {
            EwErrorCode ewErrorCode;
            EwRibbonTabX ewRibbonTab = GetRibbonTab(out ewErrorCode);
            if (ewRibbonTab == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            EwRibbonGroupX ewRibbonGroup = GetRibbonGroup(ewRibbonTab, out ewErrorCode);
            if (ewRibbonGroup == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            int indexOfRibbonControl = GetIndexOfRibbonControl(ewRibbonGroup, out ewErrorCode);
            // A missing control returns the current code, usually success, so unregistering twice
            // does not fail.
            if (indexOfRibbonControl == -1 || ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            ewErrorCode = ewRibbonGroup.removeControl(indexOfRibbonControl);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            int controlCount = ewRibbonGroup.getControlCount(out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            if (controlCount > 0)
            {
                return EwErrorCode.EW_NO_ERROR;
            }

            // The group index is looked up again because removing the control may shift positions.
            int indexOfRibbonGroup = GetIndexOfRibbonGroup(ewRibbonTab, out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            ewErrorCode = ewRibbonTab.removeGroup(indexOfRibbonGroup);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            int groupCount = ewRibbonTab.getGroupCount(out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            if (groupCount > 0)
            {
                return EwErrorCode.EW_NO_ERROR;
            }

            // For a numeric tab selector this throws if the tab is gone. Indices are looked up
            // again after the group removal.
            int indexOfRibbonTab = GetIndexOfRibbonTab(out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            var ewRibbon = AddinContainer.Get<EwApplicationX>().getEwRibbon(out ewErrorCode);
            if (ewErrorCode != EwErrorCode.EW_NO_ERROR)
            {
                return ewErrorCode;
            }

            ewErrorCode = ewRibbon.removeTab(indexOfRibbonTab);
            return ewErrorCode;
        }


        #endregion ProtectedMethods
    }
}
