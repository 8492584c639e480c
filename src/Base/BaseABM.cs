/*
 * Common base for the application's edit forms, adjusting the framework's classic list/detail
 * form. Every constructor turns off HandleException, and UnhandledException shows the exception
 * message in a box titled with the form's text. A denied action shows a message unless it is
 * SaveAs. Failed validation opens a dialog that lists the errors.
 */
using System;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.UI.FormListDetail;
using JA.Framework.DTO;
using System.Windows.Forms;
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using JA.Framework.Resources.Exceptions;
using JA.Framework.DAL;
using JA.Framework.Resources.Utils;
using JA.Framework.DTO.Metadata;
using JA.Framework.UI.FormListDetail.Classic;

namespace TestUI.Main.Base
{
	public class BaseABM : FormListDetailClassic
	{
		public BaseABM():base()
		{
			HandleException = false;
		}

		public BaseABM(IObserver observer) : base(observer)
		{
			HandleException = false;
		}
		
		public BaseABM(IEntity parentDTO, IObserver observer) : base(parentDTO, observer)
		{
			HandleException = false;
		}

		protected override bool CanDoAction(AuthActions action)
		{
			// When the base denies an action, SaveAs is refused silently and any other action
			// shows a message. The result is false in both cases.
			if (!base.CanDoAction(action))
			{
				switch(action)
				{
					case AuthActions.SaveAs:
						break;
					default:
						MessageBox.Show("No es posible realizar la acción requerida", Text);
						break;
				}
				
				return false;
			}
			
			return true;
		}

		protected override bool IsValidData(IPersistent entity)
		{
			IDTOPropertyMetadataValidations invalidInfo;

			// The out parameter carries the failed validations that the dialog below displays.
			bool valid = base.IsValidData( entity, out invalidInfo);
			if (!valid)
			{
				Main.Base.Forms.ShowValidationErrors dlgShowValidationErrors = new TestUI.Main.Base.Forms.ShowValidationErrors();

				try
				{
					dlgShowValidationErrors.ShowErrors(invalidInfo);
				}
				finally
				{
					// Disposes the dialog even if ShowErrors throws.
					dlgShowValidationErrors.Dispose();
				}
		
			}
			
			return valid;
		}

		protected override void UnhandledException(Exception e)
		{
			MessageBox.Show(e.Message, Text);
		}

		#region BaseSingleABMCController
		/// <summary>
		/// Nested abstract base that only forwards to the framework's single-entity controller
		/// base.
		/// </summary>
		public abstract class BaseSingleABMCController : JA.Framework.UI.FormListDetail.Base.SingleABMCControllerBase
		{
			protected BaseSingleABMCController() : base()
			{}
		}
		#endregion
	}
}
