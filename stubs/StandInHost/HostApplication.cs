// Stand-in for the host application's side of the interop API: a plain in-memory host that lets
// the SDK's code run. Compiled as source into the tests and the example, never into the SDK.
namespace StandInHost
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EwAPI;
    using EwAPI.Base;

    public class HostApplication : EwApplicationX
    {
        private readonly string temporaryFolder;
        private readonly Dictionary<EwDialogManagerType, HostManagerDialog> managerDialogs = new Dictionary<EwDialogManagerType, HostManagerDialog>();

        public HostApplication(string temporaryFolder, string name = "Electrical host", string companyName = "Host company")
        {
            this.temporaryFolder = temporaryFolder;
            this.Name = name;
            this.CompanyName = companyName;
        }

        public string Name { get; }

        public string CompanyName { get; }

        public HostRibbon Ribbon { get; } = new HostRibbon();

        public HostCommandManager CommandManager { get; } = new HostCommandManager();

        public HostCaptionBar CaptionBar { get; } = new HostCaptionBar();

        public string getName() => this.Name;

        public string getCompanyName(out EwErrorCode errorCode) => Found(this.CompanyName, out errorCode);

        public string getFolderPath(EwApplicationFolderPathValue folder, out EwErrorCode errorCode)
        {
            if (folder != EwApplicationFolderPathValue.kApplicationFolderTemporary || this.temporaryFolder == null)
            {
                errorCode = EwErrorCode.EW_FOLDER_NOT_FOUND;
                return null;
            }

            return Found(this.temporaryFolder, out errorCode);
        }

        public EwCommandManagerX getEwCommandManager(out EwErrorCode errorCode) => Found(this.CommandManager, out errorCode);

        public EwRibbonX getEwRibbon(out EwErrorCode errorCode) => Found(this.Ribbon, out errorCode);

        public EwCaptionBarX getEwCaptionBar(out EwErrorCode errorCode) => Found(this.CaptionBar, out errorCode);

        public EwManagerDialogX getEwManagerDialogObject(EwDialogManagerType dialogType, out EwErrorCode errorCode) => Found(this.GetManagerDialog(dialogType), out errorCode);

        /// <summary>
        /// The manager dialog of that type, made the first time it is asked for; none for a type
        /// that is no dialog.
        /// </summary>
        public HostManagerDialog GetManagerDialog(EwDialogManagerType dialogType)
        {
            if (dialogType == EwDialogManagerType.kEwDialogUnknown || !Enum.IsDefined(typeof(EwDialogManagerType), dialogType))
            {
                return null;
            }

            if (!this.managerDialogs.TryGetValue(dialogType, out var dialog))
            {
                dialog = new HostManagerDialog(dialogType);
                this.managerDialogs.Add(dialogType, dialog);
            }

            return dialog;
        }

        private static T Found<T>(T value, out EwErrorCode errorCode) where T : class
        {
            errorCode = value == null ? EwErrorCode.EW_OBJECT_NOT_FOUND : EwErrorCode.EW_NO_ERROR;
            return value;
        }
    }

    public class HostManagerDialog : EwManagerDialogX
    {
        public HostManagerDialog(EwDialogManagerType dialogType)
        {
            this.DialogType = dialogType;
        }

        public EwDialogManagerType DialogType { get; }

        public HostRibbon Ribbon { get; } = new HostRibbon();

        public event Action<EwDialogManagerType> dialogOpened;

        public event Action<EwDialogManagerType> dialogClosed;

        public EwRibbonX getEwRibbon(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.Ribbon;
        }

        public void Open()
        {
            this.dialogOpened?.Invoke(this.DialogType);
        }

        public void Close()
        {
            this.dialogClosed?.Invoke(this.DialogType);
        }
    }

    /// <summary>
    /// Holds the commands by name and runs a command line "Name word word": the words after the
    /// name become the parameter list, then the command's execute is called.
    /// </summary>
    public class HostCommandManager : EwCommandManagerX
    {
        private string[] parameters = new string[0];

        public List<EwCommandX> Commands { get; } = new List<EwCommandX>();

        public EwErrorCode addCommand(EwCommandX command)
        {
            if (command == null)
            {
                return EwErrorCode.EW_BAD_INPUTS;
            }

            if (this.Find(command.getName(out _)) != null)
            {
                return EwErrorCode.EW_OBJECT_ALREADY_EXISTS;
            }

            this.Commands.Add(command);
            return EwErrorCode.EW_NO_ERROR;
        }

        public EwErrorCode removeCommand(string commandName)
        {
            return this.Commands.Remove(this.Find(commandName)) ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_OBJECT_NOT_FOUND;
        }

        public object getParameterList(out EwErrorCode errorCode)
        {
            errorCode = EwErrorCode.EW_NO_ERROR;
            return this.parameters;
        }

        public EwErrorCode RunCommand(string commandLine)
        {
            var words = commandLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var command = words.Length == 0 ? null : this.Find(words[0]);
            if (command == null)
            {
                return EwErrorCode.EW_OBJECT_NOT_FOUND;
            }

            this.parameters = words.Skip(1).ToArray();
            return command.execute(null);
        }

        public EwCommandX Find(string commandName) => this.Commands.FirstOrDefault(command => command.getName(out _) == commandName);
    }

    public class HostCaptionBar : EwCaptionBarX
    {
        public List<HostCaptionBarControl> Controls { get; } = new List<HostCaptionBarControl>();

        public EwCaptionBarControlX addControl(string command, out EwErrorCode errorCode)
        {
            var control = new HostCaptionBarControl(command);
            this.Controls.Add(control);
            errorCode = EwErrorCode.EW_NO_ERROR;
            return control;
        }

        public EwErrorCode removeControl(EwCaptionBarControlX control) => this.Controls.Remove(control as HostCaptionBarControl) ? EwErrorCode.EW_NO_ERROR : EwErrorCode.EW_OBJECT_NOT_FOUND;
    }

    public class HostCaptionBarControl : EwCaptionBarControlX
    {
        public HostCaptionBarControl(string command)
        {
            this.Command = command;
        }

        public string Command { get; }

        public string Caption { get; private set; }

        public string ImagePath { get; private set; }

        public string ToolTip { get; private set; }

        public EwCaptionBarPushButtonStyle Style { get; private set; }

        public EwErrorCode setCaption(string caption) => HostRibbonItem.Set(() => this.Caption = caption);

        public EwErrorCode setIconFromImage(string imagePath, uint transparentColor) => HostRibbonItem.Set(() => this.ImagePath = imagePath);

        public EwErrorCode setToolTip(string toolTip) => HostRibbonItem.Set(() => this.ToolTip = toolTip);

        public EwErrorCode setStyle(EwCaptionBarPushButtonStyle style) => HostRibbonItem.Set(() => this.Style = style);
    }
}
