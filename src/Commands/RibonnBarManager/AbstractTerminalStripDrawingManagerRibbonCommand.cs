using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Terminal Strip Drawing Manager
    /// </summary> 
    public abstract class AbstractTerminalStripDrawingManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {                
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// terminal strip drawing manager dialog.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogTerminalStripDrawingManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
