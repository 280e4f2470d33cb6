using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Classification Manager
    /// </summary> 
    public abstract class AbstractClassificationManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {                
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// classification manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogClassificationManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
