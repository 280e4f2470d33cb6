using EwAPI;
using EwAPI.Base;
using ElectricalAddinSDK.General;
using System;
using System.Drawing;

namespace ElectricalAddinSDK.Commands
{
	/// <summary>
	/// Adds a caption bar button on top of the command registration. Subclasses supply the caption
	/// and image, and may supply a tooltip and a style.
	/// </summary>
	public abstract class AbstractCaptionBarCommand : AbstractCommand
	{
		#region Propiedades
		protected EwCaptionBarControlX CurrentControl { get; private set; }

		protected virtual EwCaptionBarPushButtonStyle CaptionBarPushButtonStyle { get; }
		/// <summary>
		/// Caption en la CaptionBar donde se mostrará este comando.
		/// </summary>
		protected abstract string ControlCaption { get; }
		protected virtual string Tooltip { get; }
		/// <summary>
		/// Ruta del recurso de la imagen para la CaptionBar.
		/// </summary>
		protected abstract string ControlImagePath { get; }

		#endregion

		#region Métodos

		/// <summary>
		/// The command manager registration runs first. If it fails, no caption bar control is
		/// added and that error is returned.
		/// </summary>
		public override EwErrorCode Register()
		{
			EwErrorCode lret = base.Register();
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return this.RegisterToCaptionBar();
		}

		/// <summary>
		/// If the base unregistration fails, the caption bar is left as it is.
		/// </summary>
		public override EwErrorCode Unregister()
		{
			EwErrorCode lret = base.Unregister();
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return this.UnregisterFromCaptionBar();
		}

		protected virtual EwErrorCode DefineControlProperties(EwCaptionBarControlX currentControl)
		{
			if (currentControl == null)
				return EwErrorCode.EW_BAD_INPUTS;

			EwErrorCode lret = currentControl.setCaption(this.ControlCaption);
			if (lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			string iconPath = this.ControlImagePath;
			// A null or empty image path leaves the button without an icon. A null or empty
			// tooltip is skipped the same way.
			if (!string.IsNullOrEmpty(iconPath))
			{
				lret = currentControl.setIconFromImage(iconPath, 0x00FFFFFF);
				if (lret != EwErrorCode.EW_NO_ERROR)
					return lret;
			}

			if (!string.IsNullOrEmpty(this.Tooltip))
			{
				lret = currentControl.setToolTip(this.Tooltip);
				if (lret != EwErrorCode.EW_NO_ERROR)
					return lret;
			}

			// The style is applied last, so it is never reached if an earlier setter fails.
			lret = currentControl.setStyle(this.CaptionBarPushButtonStyle);
			return lret;
		}

		private EwErrorCode RegisterToCaptionBar()
		{
			EwCaptionBarX currentCaptionBarX;
			EwErrorCode lret;
            // If the caption bar cannot be obtained, the host's code is returned as is and
            // CurrentControl stays unset.
            currentCaptionBarX = AddinContainer.Get<EwApplicationX>().getEwCaptionBar(out lret);
			if (currentCaptionBarX == null || lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			this.CurrentControl = currentCaptionBarX.addControl(this.CommandName, out lret);
			if (this.CurrentControl == null || lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return this.DefineControlProperties(this.CurrentControl);
		}

		private EwErrorCode UnregisterFromCaptionBar()
		{
			EwCaptionBarX ewCaptionBar;
			EwErrorCode lret;
            ewCaptionBar = AddinContainer.Get<EwApplicationX>().getEwCaptionBar(out lret);
			if (ewCaptionBar == null || lret != EwErrorCode.EW_NO_ERROR)
				return lret;

			return ewCaptionBar.removeControl(this.CurrentControl);
		}

		/// <summary>
		/// CommandControlContext contiene la dimensión del botón que ha sido presionado para ejecutar este comando.
		/// </summary>
		public Rectangle GetRectFromParameterList()
		{
			EwErrorCode lret = EwErrorCode.EW_UNDEFINED_ERROR;
			var currentCommandManager = AddinContainer.Get<EwApplicationX>().getEwCommandManager(out lret);

			// Without a command manager the result is an empty rectangle at the origin.
			if (lret != EwErrorCode.EW_NO_ERROR || currentCommandManager == null)
				return new Rectangle(0, 0, 0, 0);

			// The host passes the pressed button's bounds as four numeric strings: left, top,
			// right, bottom. Any other count leaves all four at "0" and yields an empty rectangle.
			dynamic parameterList = currentCommandManager.getParameterList(out lret);
			string left = "0";                          //Contiene el valor del eje X del botón de la CaptionBar pulsado al ejecutar el comando
			string top = "0";                           //Contiene el valor del eje Y del botón de la CaptionBar pulsado al ejecutar el comando
			string right = "0";                         //Contiene el valor del eje X del botón de la CaptionBar pulsado al ejecutar el comando
			string bottom = "0";                        //Contiene el valor del eje Y del botón de la CaptionBar pulsado al ejecutar el comando
			if (parameterList.Length == 4)
			{
				left = parameterList[0];
				top = parameterList[1];
				right = parameterList[2];
				bottom = parameterList[3];
			}

			// Parsing uses the current culture and the cast truncates toward zero. With '.' as the
			// decimal separator, "10.7","20","110.2","45" gives x 10, y 20, width 100, height 25.
			int x = (int)System.Convert.ToDouble(left);
			int y = (int)System.Convert.ToDouble(top);
			int width = (int)System.Convert.ToDouble(right) - x;
			int height = (int)System.Convert.ToDouble(bottom) - y;

			//Se crea el Rectangle para se usado desde el proceso que está implementando esta clase base.
			return new Rectangle(x, y, width, height);
		}
		#endregion
	}
}
