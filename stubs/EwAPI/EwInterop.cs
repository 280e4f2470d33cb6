// Stand-in for the host application's COM interop API (namespace EwAPI): only the members that the
// SDK calls, in the form that it calls them. The host itself is not part of this project.
namespace EwAPI
{
    using EwAPI.Base;

    public enum EwUiCommonResourceText
    {
        k_EW_STR_3DX_ERROR_DURING_INITIALIZATION_ADDIN,
    }

    public interface EwAddIn
    {
        bool connectToEwAPI(object ewInteropFactory);

        bool disconnectFromEwApi();
    }

    public interface EwInteropFactoryX
    {
        EwApplicationX getEwApplication(string licenseKey, out EwErrorCode errorCode);

        EwAPIX getEwAPI(out EwErrorCode errorCode);
    }

    public interface EwAPIX
    {
        string loadUiCommonString(EwUiCommonResourceText text, out EwErrorCode errorCode);
    }

    public interface EwApplicationX
    {
        string getName();

        string getCompanyName(out EwErrorCode errorCode);

        string getFolderPath(EwApplicationFolderPathValue folder, out EwErrorCode errorCode);

        EwCommandManagerX getEwCommandManager(out EwErrorCode errorCode);

        EwRibbonX getEwRibbon(out EwErrorCode errorCode);

        EwCaptionBarX getEwCaptionBar(out EwErrorCode errorCode);

        EwManagerDialogX getEwManagerDialogObject(EwDialogManagerType dialogType, out EwErrorCode errorCode);
    }

    public interface EwCommandContextX
    {
    }

    public interface EwCommandManagerX
    {
        EwErrorCode addCommand(EwCommandX command);

        EwErrorCode removeCommand(string commandName);

        /// <summary>
        /// The words that followed the command's name on the command line, as a string[].
        /// </summary>
        object getParameterList(out EwErrorCode errorCode);
    }

    public interface EwManagerDialogX
    {
        /// <summary>
        /// Raised with the dialog's type when the dialog opens.
        /// </summary>
        event System.Action<EwDialogManagerType> dialogOpened;

        /// <summary>
        /// Raised with the dialog's type when the dialog closes.
        /// </summary>
        event System.Action<EwDialogManagerType> dialogClosed;

        EwRibbonX getEwRibbon(out EwErrorCode errorCode);
    }

    public interface EwRibbonX
    {
        int getTabCount(out EwErrorCode errorCode);

        EwRibbonTabX getTabAt(int index, out EwErrorCode errorCode);

        EwRibbonTabX insertTab(string caption, int position, out EwErrorCode errorCode);

        EwErrorCode removeTab(int index);

        EwRibbonQuickAccessControlX getQuickAccessControl(out EwErrorCode errorCode);

        void recalcLayout();
    }

    public interface EwRibbonTabX
    {
        int getID(out EwErrorCode errorCode);

        string getCaption(out EwErrorCode errorCode);

        int getGroupCount(out EwErrorCode errorCode);

        EwRibbonGroupX getGroupAt(int index, out EwErrorCode errorCode);

        EwRibbonGroupX addGroup(string caption, out EwErrorCode errorCode);

        EwRibbonGroupX insertGroup(string caption, int position, out EwErrorCode errorCode);

        EwErrorCode removeGroup(int index);
    }

    public interface EwRibbonGroupX
    {
        int getID(out EwErrorCode errorCode);

        string getCaption(out EwErrorCode errorCode);

        int getControlCount(out EwErrorCode errorCode);

        EwRibbonControlX getControlAt(int index, out EwErrorCode errorCode);

        EwRibbonControlX insertControl(int position, EwRibbonControlType controlType, string command, out EwErrorCode errorCode);

        EwErrorCode removeControl(int index);
    }

    public interface EwRibbonControlX
    {
        int getID(out EwErrorCode errorCode);

        string getCaption(out EwErrorCode errorCode);

        string getCommand(out EwErrorCode errorCode);

        EwErrorCode setCaption(string caption);

        EwErrorCode setIconFromImage(string imagePath, EwRibbonButtonSize size, uint transparentColor);

        EwErrorCode setToolTip(string toolTip);

        EwErrorCode setBeginGroup(bool beginGroup);
    }
}
