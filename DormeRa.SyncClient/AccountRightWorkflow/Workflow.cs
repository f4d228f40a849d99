/*
 * Runs a three-step modal wizard over the parent form: credentials (file, user, password), then an
 * ODBC driver picked using those credentials, then a location. Cancelling any dialog ends the
 * workflow with nothing linked. Only after all three return OK does it link the file with both
 * credential sets and refresh the file selection control.
 */
using System;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.ResizableControls;

namespace DormeRa.SyncClient.AccountRightWorkflow
{
	public class Workflow
	{
		private readonly Form _parentForm;

		private readonly string _weltebexUsername;
		private readonly SecureString _weltebexPassword;

		public Workflow([NotNull] Form parentForm, string weltebexUsername, SecureString weltebexPassword)
		{
			// Every dialog is shown over this form; the other credentials pass to the linker
			// unchecked.
			if (parentForm == null) throw new ArgumentNullException(nameof(parentForm));
			_parentForm = parentForm;
			_weltebexUsername = weltebexUsername;
			_weltebexPassword = weltebexPassword;
		}

		public void Start()
		{
			string file;
			string user;
			SecureString pass;

			using (var myobCredentials = new Credentials())
			{
				if (myobCredentials.ShowDialog(_parentForm) != DialogResult.OK)
				{
					return;
				}

				// The values are copied out before the using block disposes the dialog.
				file = myobCredentials.File;
				user = myobCredentials.Username;
				pass = myobCredentials.Password;
			}

			string driver;

			using (var driverForm = new ODBCDrivers(user, pass, file))
			{
				if (driverForm.ShowDialog(_parentForm) != DialogResult.OK)
				{
					return;
				}

				driver = driverForm.SelectedDriver;
			}

			int locationId;
			using (var locSelectForm = new LocationSelectForm())
			{
				if (locSelectForm.ShowDialog(_parentForm) != DialogResult.OK)
				{
					return;
				}

				locationId = locSelectForm.LocationId;
			}

			FileLinker.LinkMyobFileTo(locationId, file, driver, _weltebexUsername, _weltebexPassword, user, pass);
			((FileSelectionControl) _parentForm.Controls.Find("fileSelectionControl1", true)[0]).SetupForm();

		}
	}
}
