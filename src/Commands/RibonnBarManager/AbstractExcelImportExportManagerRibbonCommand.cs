using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Excel Import Export Manager
    /// </summary> 
    public abstract class AbstractExcelImportExportManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// Excel import export manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogExcelImportExportManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
