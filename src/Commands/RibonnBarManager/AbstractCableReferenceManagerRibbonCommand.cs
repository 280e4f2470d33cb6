using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Cable Reference Manager
    /// </summary>  
    public abstract class AbstractCableReferenceManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {                
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// cable reference manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogCableReferenceManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
