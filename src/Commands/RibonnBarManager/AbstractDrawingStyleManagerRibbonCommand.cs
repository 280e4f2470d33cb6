using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{  
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Drawing Style Manager
    /// </summary> 
    public abstract class AbstractDrawingStyleManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// drawing style manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogDrawingStyleManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
