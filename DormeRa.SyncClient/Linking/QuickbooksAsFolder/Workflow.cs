/*
 * Lets the user pick an Excel sheet of bulk link rows and reads each row into a QBW folder name, a
 * location name and a multiplier. All rows are checked before anything is linked: locations must
 * match WeltebexLoginControl.Locations by name, ignoring case; QBW folders must exist under
 * Connection.QBXMLFolder; and multipliers must have parsed. The first check that fails shows a
 * message and stops. Rows that pass go to a thread-pool worker, which links them one at a time and
 * waits for FileSyncer.SyncComplete between rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;
using OfficeOpenXml;
using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.Linking.QuickbooksAsFolder
{
	internal class Workflow
	{
		private readonly Form _parentForm;
		private readonly string _weltebexUsername;
		private readonly SecureString _weltebexPassword;

		/// <summary>
		/// Set by FileSyncerOnSyncComplete and waited on by LinkBackground. It is null outside a
		/// run, so the null check in the handler ignores stray sync events.
		/// </summary>
		private AutoResetEvent _waitHandle;

		public Workflow([NotNull] Form parentForm, string weltebexUsername, SecureString weltebexPassword)
		{
			if (parentForm == null)
			{
				throw new ArgumentNullException(nameof(parentForm));
			}
			_parentForm = parentForm;
			_weltebexUsername = weltebexUsername;
			_weltebexPassword = weltebexPassword;
		}

		public void Start()
		{
			string file;
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.ReadOnlyChecked = true;
				dialog.CheckFileExists = true;
				dialog.Multiselect = false;
				dialog.Filter = "Excel (*.xlsx)|*.xlsx";
				dialog.Title = "Browse for Bulk Link excel file";
				if (dialog.ShowDialog(_parentForm) == DialogResult.Cancel)
				{
					return;
				}
				file = dialog.FileName;
			}

			Config.Wipe();

			// GetLines is a lazy iterator, so ToArray reads the sheet once. Without it, every
			// check and the worker would reopen and re-read the file.
			Line[] lines = GetLines(file).ToArray();
			if (!VerifyLocations(lines))
			{
				return;
			}
			if (!VerifyQbwFiles(lines))
			{
				return;
			}
			if (!VerifyMultipliers(lines))
			{
				return;
			}

			// Linking runs off the UI thread because each row can block for up to two minutes, so
			// Start returns at once.
			ThreadPool.QueueUserWorkItem(LinkBackground, lines);
		}


		private void LinkBackground(object state)
		{
			IEnumerable<Line> lines = (IEnumerable<Line>) state;

			// The handle is created and the handler subscribed before the first link call, so a
			// quick SyncComplete is not lost. The AutoResetEvent clears after each wait, so every
			// row needs its own signal.
			_waitHandle = new AutoResetEvent(false);
			FileSyncer.SyncComplete += FileSyncerOnSyncComplete;

			try
			{
				foreach (Line line in lines)
				{
					// First finds a match here because VerifyLocations already checked every row
					// with the same case-insensitive comparison.
					var location =
						WeltebexLoginControl.Locations.First(
							x => string.Equals(x.Name, line.Location, StringComparison.OrdinalIgnoreCase));

					FileLinker.LinkQuickbooksFolderTo(location.Id, location.Name, line.QbwFile, line.Multiplier, _weltebexUsername,
						_weltebexPassword);

					// A timeout skips all remaining rows. The message is marshalled to the form's
					// thread, and the finally block still unsubscribes and disposes the handle.
					if (!_waitHandle.WaitOne(TimeSpan.FromMinutes(2)))
					{
						ControlExtensions.Invoke(_parentForm, (Action) (() =>
						{
							MessageBox.Show(_parentForm,
								@"Took longer than 2 minute for a single file to finish syncing, seems something went wrong.");
						}));
						return;
					}
				}
			}
			finally
			{
				FileSyncer.SyncComplete -= FileSyncerOnSyncComplete;
				_waitHandle.Dispose();
				_waitHandle = null;
			}
		}


		private void FileSyncerOnSyncComplete(SyncEventArgs syncEventArgs)
		{
			_waitHandle?.Set();
		}

		private bool VerifyQbwFiles(IEnumerable<Line> lines)
		{
			// Each name is tested as a directory, not a file. For example, a row "Acme.QBW" needs
			// the folder Connection.QBXMLFolder\Acme.QBW to exist.
			string[] qbws =
				lines.Select(line => line.QbwFile)
					.Where(qbw => !Directory.Exists(Path.Combine(Connection.QBXMLFolder, qbw)))
					.ToArray();
			if (qbws.Any())
			{
				MessageBox.Show(_parentForm, "Unable to find synced QBW file(s): " + string.Join(", ", qbws), "Error Linking",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			return true;
		}


		private bool VerifyMultipliers(IEnumerable<Line> lines)
		{
			// A blank or non-numeric multiplier was read as NaN.
			string[] qbws = lines.Where(line => double.IsNaN(line.Multiplier)).Select(line => line.QbwFile).ToArray();
			if (qbws.Any())
			{
				MessageBox.Show(_parentForm, "Unable to read the multiplier of: " + string.Join(", ", qbws), "Error Linking",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}


		private bool VerifyLocations(IEnumerable<Line> lines)
		{
			string[] unfoundLocations =
				lines.Where(line => !WeltebexLoginControl.Locations.Any(
					loc => string.Equals(loc.Name, line.Location, StringComparison.OrdinalIgnoreCase)))
					.Select(x => x.Location).ToArray();
			if (unfoundLocations.Any())
			{
				MessageBox.Show(_parentForm, "Unable to find location(s): " + string.Join(", ", unfoundLocations), "Error Linking",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			return true;
		}

		private static IEnumerable<Line> GetLines(string file)
		{
			using (ExcelPackage excelPackage = new ExcelPackage())
			{
				using (FileStream readFrom = File.OpenRead(file))
				{
					excelPackage.Load(readFrom);
				}

				var worksheet = excelPackage.Workbook.Worksheets.First();
				// Row 1 is a header and is skipped. Columns 1 to 3 hold the QBW name, the location
				// and the multiplier.
				for (int row = 2; row <= worksheet.Dimension.End.Row; row++)
				{
					Line line = new Line();
					line.QbwFile = worksheet.GetValue<string>(row, 1);
					line.Location = worksheet.GetValue<string>(row, 2);
					// Rows with a blank QBW name or location are dropped without any message.
					if (string.IsNullOrWhiteSpace(line.QbwFile) || string.IsNullOrWhiteSpace(line.Location))
					{
						continue;
					}
					line.QbwFile = line.QbwFile.Trim();
					line.Location = line.Location.Trim();
					// The third column must hold a number; a blank or other cell gives NaN, which
					// VerifyMultipliers reports before anything is linked.
					double multiplier;
					// A cell of "1.5" gives 1.5, while "" or "abc" gives NaN.
					line.Multiplier = double.TryParse(worksheet.GetValue<string>(row, 3), out multiplier) ? multiplier : double.NaN;
					yield return line;
				}
			}
		}


		private class Line
		{
			public string QbwFile { get; set; }
			public string Location { get; set; }
			public double Multiplier { get; set; }
		}
	}
}
