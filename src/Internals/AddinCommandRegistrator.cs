/*
 * Finds every concrete AbstractCommand subclass in the assembly held by AddinContainer, creates
 * each with its parameterless constructor and registers it. The registered instances are kept so
 * they can be unregistered later in reverse CreationOrder.
 */
namespace ElectricalAddinSDK.Internals;

using ElectricalAddinSDK.Commands;
using ElectricalAddinSDK.General;
using EwAPI;
using NLog.Fluent;
using System;
using System.Collections.Generic;
using System.Linq;

internal class AddinCommandRegistrator
{
    public EwErrorCode RegisterAllCommands()
    {
        // The query is lazy and is enumerated again for each group. Ordinary commands are
        // registered first, then the ribbon layout is recalculated, then the caption-bar commands.
        var listOfCommandsToInit = AddinContainer.Get<System.Reflection.Assembly>().GetTypes().Where(type => type.IsSubclassOf(typeof(AbstractCommand)) && !type.IsAbstract);
        var resultInit = this.RegisterListAbstractCommands(listOfCommandsToInit.Where(type => !type.IsSubclassOf(typeof(AbstractCaptionBarCommand))));
        if (resultInit != EwErrorCode.EW_NO_ERROR)
        {
            return resultInit;
        }

        this.RefreshMainRibbonBar();
        return this.RegisterListAbstractCommands(listOfCommandsToInit.Where(type => type.IsSubclassOf(typeof(AbstractCaptionBarCommand))));
    }

    public bool UnregisterAllCommands()
    {
        bool success = true;
        // OrderByDescending buffers the list before the loop starts, so removing entries inside
        // the loop is allowed. Commands created with orders 1, 2 and 3 unregister as 3, 2, 1; any
        // that fail stay in the list and make the result false.
        foreach (var command in this.listOfCommandRegistered.Where(instance => instance.GetType().IsSubclassOf(typeof(AbstractCommand))).OrderByDescending(instance => instance.CreationOrder))
        {
            var result = command.Unregister();
            if (result == EwErrorCode.EW_NO_ERROR)
            {
                this.listOfCommandRegistered.Remove(command);
            }
            else
            {
                AddinContainer.Get<NLog.Logger>().Debug().Message("Impossible to unregister command").Property("command", command.CommandName).Property("ewErrorCode", result).Write();
                success = false;
            }
        }

        return success;
    }

    private EwErrorCode RegisterListAbstractCommands(IEnumerable<System.Type> listOfCommands)
    {
        if (listOfCommands.Count() <= 0)
        {
            return EwErrorCode.EW_NO_ERROR;
        }

        var commandList = new List<AbstractCommand>();
        foreach (var commandType in listOfCommands)
        {
            commandList.Add(Activator.CreateInstance(commandType) as AbstractCommand);
        }

        // Every command in the group is created before any is registered. Registration stops at
        // the first failure, and the earlier commands stay in listOfCommandRegistered so the
        // caller can unregister them.
        foreach (var command in commandList.OrderBy(command => command.CreationOrder))
        {
            var resultRegisterCommand = command.Register();
            if (resultRegisterCommand != EwErrorCode.EW_NO_ERROR)
            {
                AddinContainer.Get<NLog.Logger>().Error().Message("Impossible to register command").Property("command", command.CommandName).Property("ewErrorCode", resultRegisterCommand).Write();
                return resultRegisterCommand;
            }

            this.listOfCommandRegistered.Add(command);
        }

        return EwErrorCode.EW_NO_ERROR;
    }

    private void RefreshMainRibbonBar()
    {
        var ewRibbon = AddinContainer.Get<EwApplicationX>().getEwRibbon(out EwErrorCode errorCode);
        if (ewRibbon == null || errorCode != EwErrorCode.EW_NO_ERROR)
        {
            // If the ribbon can't be obtained, the relayout is skipped and registration goes on.
            return;
        }

        ewRibbon.recalcLayout();
    }

    private List<AbstractCommand> listOfCommandRegistered = new List<AbstractCommand>();
}
