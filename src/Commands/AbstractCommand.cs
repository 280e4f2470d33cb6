/*
 * Base for host commands: Register adds the instance to the application's command manager, which
 * it gets from AddinContainer, and Unregister disposes the instance before removing it by
 * CommandName. Disposal uses a guard flag so the two cleanup hooks run at most once, and managed
 * cleanup is skipped when the finalizer calls it.
 */
using EwAPI;
using System;
using EwAPI.Base;

namespace ElectricalAddinSDK.Commands
{
	public abstract class AbstractCommand : MarshalByRefObject, EwCommandX, IDisposable
	{
		public abstract string CommandName { get; }
		public virtual int CreationOrder { get; } = int.MaxValue;

		public abstract EwErrorCode execute(EwCommandContextX commandContextX);
		public abstract string getDescription(out EwErrorCode errorCode);

		protected AbstractCommand()
		{
		}

		~AbstractCommand()
		{
			this.Dispose(false);
		}
		
		public virtual EwErrorCode Register()
		{
			EwErrorCode lret;

			var ewCommandManager = General.AddinContainer.Get<EwApplicationX>().getEwCommandManager(out lret);
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return ewCommandManager.addCommand(this);
		}

		public virtual EwErrorCode Unregister()
		{
			// Disposal happens before the manager lookup, so the hooks still run when the lookup
			// then fails and the command stays registered.
			this.Dispose();
			EwErrorCode lret;
            var ewCommandManager = General.AddinContainer.Get<EwApplicationX>().getEwCommandManager(out lret);
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return ewCommandManager.removeCommand(this.CommandName);
		}

		public string getName(out EwErrorCode errorCode)
		{
			errorCode = EwErrorCode.EW_NO_ERROR;
			return this.CommandName;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual int getFlags(out EwErrorCode errorCode)
		{
			errorCode = EwErrorCode.EW_NO_ERROR;
			return 0x01200001;
		}

		protected virtual void DisposeManagedObject()
		{
		}

		protected virtual void DisposeUnmanagedObject()
		{
		}

		private bool disposedValue = false;
		private void Dispose(bool disposing)
		{
			// Repeated calls return here, so the hooks run once; if a hook throws, the flag stays
			// false.
			if (disposedValue)
				return;

			if (disposing)
			{
				this.DisposeManagedObject();
			}

			this.DisposeUnmanagedObject();
			disposedValue = true;
		}
	}
}
