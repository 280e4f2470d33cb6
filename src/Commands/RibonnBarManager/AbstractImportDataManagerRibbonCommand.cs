using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Import Data Manager
    /// </summary> 
    public abstract class AbstractImportDataManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// import data manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogImportDataManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
