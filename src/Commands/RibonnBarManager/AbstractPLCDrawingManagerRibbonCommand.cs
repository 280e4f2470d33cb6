using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// PLCDrawing Manager
    /// </summary> 
    public abstract class AbstractPLCDrawingManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {                
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// PLC drawing manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogPLCDrawingManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
