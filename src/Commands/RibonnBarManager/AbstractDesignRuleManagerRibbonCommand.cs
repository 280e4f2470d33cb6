using EwAPI;

namespace ElectricalAddinSDK.Commands.RibonnBarManager
{
    /// <summary>
    /// Abstract Class which will be used as a basis for the RibbonBar
    /// Design Rule Manager
    /// </summary> 
    public abstract class AbstractDesignRuleManagerRibbonCommand : AbstractMultiManagerRibbonCommand
    {
        /// <summary>
        /// A new one-element array is built on each read; execute uses only its first entry, the
        /// design rule manager.
        /// </summary>
        protected override EwDialogManagerType[] ListOfDialogManagerTypes { get => new EwDialogManagerType[] { EwDialogManagerType.kEwDialogDesignRuleManager }; }

        public override EwErrorCode execute(EwCommandContextX commandContextX)
        {
            return Execute(commandContextX, ListOfDialogManagerTypes[0]);
        }
    }
}
