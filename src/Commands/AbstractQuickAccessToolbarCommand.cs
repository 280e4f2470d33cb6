/*
 * Places a command's control on the ribbon's quick access toolbar, on top of command manager
 * registration. Register runs the base registration first. It then either reuses a toolbar control
 * whose command already equals CommandName or inserts a new one at GetPositionToInsertCtrl, and in
 * both cases sets the caption, icon and tooltip. Unregister runs the base step first, then finds
 * the index of the stored CurrentControl by its ID and removes the control at that index. All
 * toolbar access goes through GetRibbonQuickAccessControl, which yields null on any error.
 */
using System;
using EwAPI;
using EwAPI.Base;
using ElectricalAddinSDK.General;

namespace ElectricalAddinSDK.Commands
{
	public abstract class AbstractQuickAccessToolbarCommand : AbstractCommand
    {
		#region Propiedades
		protected EwRibbonControlX CurrentControl { get; private set; }

		/// <summary>
		/// Caption en la QuickAccessToolbar donde se mostrará este comando.
		/// </summary>
		protected abstract string ControlCaption { get; }
		protected virtual string Tooltip { get; }
		protected abstract EwRibbonControlType RibbonControlType { get; }

		/// <summary>
		/// Ruta del recurso de la imagen para la QuickAccessToolbar
		/// </summary>
		protected abstract string ControlImagePath { get; }
		#endregion

		#region Métodos
		
		public override EwErrorCode Register()
		{
			EwErrorCode lret = base.Register();
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return this.RegisterToQuickAccessToolbar();
		}

		public override EwErrorCode Unregister()
		{
			EwErrorCode lret = base.Unregister();
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return this.UnregisterFromQuickAccessToolbar();
		}

		/// <summary>
		/// Se implementa si se desea posicionar el botón en alguna posición (entre el 1 y el 10) de la QAT. Devuelve
		/// -1 por defecto (no se va a posicionar en ese punto).
		/// </summary>
		protected virtual int GetPositionToInsertCtrl()
		{
			// The -1 default is passed unchanged as the index argument of insertControlAt.
			return -1;
		}

		/// <summary>
		/// Linear scan by ID: for a toolbar holding IDs 5, 9 and 12, asking for 9 returns 1. Null
		/// entries are skipped, and a missing ID or a missing toolbar gives -1.
		/// </summary>
		protected int GetCtrlIDPosition(int nID)
		{
			EwErrorCode ewErrorCode = EwErrorCode.EW_BAD_INPUTS;
			var ewRibbonQAC = this.GetRibbonQuickAccessControl(out ewErrorCode);
			if (ewRibbonQAC == null)
				return -1;

			//Obtenemos la posición en la que hemos insertado el control
			int nControlCount = ewRibbonQAC.getControlCount(out ewErrorCode);
			for (int i = 0; i < nControlCount; i++)
			{
				EwRibbonControlX currentControl = ewRibbonQAC.getControlAt(i, out ewErrorCode);
				if (currentControl != null)
				{
					if (nID == currentControl.getID(out ewErrorCode))
					{
						return i;
					}
				}
			}

			return -1;
		}

		protected virtual EwRibbonQuickAccessControlX GetRibbonQuickAccessControl(out EwErrorCode ewErrorCode)
		{
            var ewRibbon = AddinContainer.Get<EwApplicationX>().getEwRibbon(out ewErrorCode);
			if (ewRibbon == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
				return null;

			EwRibbonQuickAccessControlX res = ewRibbon.getQuickAccessControl(out ewErrorCode);
			// A toolbar object that comes back together with an error code is discarded, so
			// callers need only test for null.
			return ewErrorCode == EwErrorCode.EW_NO_ERROR ? res : null;
		}

		protected virtual EwErrorCode DefineControlProperties(EwRibbonControlX currentControl)
		{
			if (currentControl == null)
				return EwErrorCode.EW_BAD_INPUTS;

			EwErrorCode lret = currentControl.setCaption(this.ControlCaption);
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			string iconPath = this.ControlImagePath;
			if (!string.IsNullOrEmpty(iconPath))
			{
				// Icons are always set at the 16-pixel button size.
				lret = currentControl.setIconFromImage(iconPath, EwRibbonButtonSize.kButtonSize16, 0x00FFFFFF);
				if (lret != EwErrorCode.EW_NO_ERROR)
					return lret;
			}


			// The tooltip is optional; when it is null or empty, the method returns the status of
			// the caption or icon step.
			if (!string.IsNullOrEmpty(this.Tooltip))
			{
				lret = currentControl.setToolTip(this.Tooltip);
				return lret;
			}

			return lret;
		}

		private EwErrorCode RegisterToQuickAccessToolbar()
		{
			var ewRibbonQAC = this.GetRibbonQuickAccessControl(out EwErrorCode ewErrorCode);
			if (ewRibbonQAC == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
				return ewErrorCode;

			// Reusing a control already bound to the same command avoids a second button when
			// Register runs while the toolbar still holds one; the existing control is only
			// re-styled.
			this.CurrentControl = this.GetControlIfExists(ewRibbonQAC);
			if (this.CurrentControl != null)
				return this.DefineControlProperties(this.CurrentControl);
			else
				this.CurrentControl = ewRibbonQAC.insertControlAt(this.GetPositionToInsertCtrl(), this.RibbonControlType, this.CommandName, out ewErrorCode);

			if (this.CurrentControl == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
				return ewErrorCode;

			return this.DefineControlProperties(this.CurrentControl);
		}

		private EwErrorCode UnregisterFromQuickAccessToolbar()
		{
			if (this.CurrentControl == null)
				return EwErrorCode.EW_BAD_INPUTS;

			var ewRibbonQAC = this.GetRibbonQuickAccessControl(out EwErrorCode ewErrorCode);
			if (ewRibbonQAC == null || ewErrorCode != EwErrorCode.EW_NO_ERROR)
				return ewErrorCode;

			int ctrlPos;
			EwErrorCode ewErr;
			// The index is looked up by ID at removal time rather than stored. The error code of
			// the ID call is not checked.
			ctrlPos = this.GetCtrlIDPosition(this.CurrentControl.getID(out ewErr));

			if (ctrlPos > -1)
				return ewRibbonQAC.removeControlAt(ctrlPos);

			// When the control is not found, the toolbar's success code is returned, so a missing
			// control counts as removed.
			return ewErrorCode;
		}

		private EwRibbonControlX GetControlIfExists(EwRibbonQuickAccessControlX ewRibbonQAC)
		{
			var nControlCount = ewRibbonQAC.getControlCount(out EwErrorCode ewErr);
			for (var i = 0; i < nControlCount; i++)
			{
				var ctrl = ewRibbonQAC.getControlAt(i, out EwErrorCode ewErrCtrl);
				// The ctrl?. call makes null entries compare false instead of throwing; string
				// Equals matches ordinally and case-sensitively.
				if (this.CommandName.Equals(ctrl?.getCommand(out EwErrorCode ewErrGetCommand)))
				{
					return ctrl;
				}
			}
			return null;
		}
		#endregion
	}
}
