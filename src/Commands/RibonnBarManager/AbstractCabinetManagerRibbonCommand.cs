using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Cabinet Manager
    /// </summary>  
    public abstract class AbstractCabinetManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogCabinetLayout2DManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
