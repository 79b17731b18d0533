/*
 * Exports device location data to KML or CSV files in a folder the user picks, reading either from
 * the currently loaded backup catalogue or from a location database file the user selects. Four UI
 * handlers share this work and the form's openFileDialog and folderBrowserDialog, so each handler
 * sets whatever dialog state it needs before showing them. Each handler passes a record count that
 * depends on registration, and turns the known export failures into message boxes instead of
 * letting them escape the event. Dispose releases the designer components.
 */
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.SQL;
using System;
using System.IO;
using System.Windows.Forms;

namespace Zallarex.iPhoneBE.Forms
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Menu entry for exporting the loaded catalogue's locations; DumpLocationsLinkClicked does
		/// the same work from a link label.
		/// </summary>
		private void menuExportLocationsKml_Click(object sender, EventArgs e)
		{
			// Cancelling the folder dialog returns before any file is touched.
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			// Only the exception types caught below are handled here; any other type thrown by the
			// export still propagates out of the click handler.
			try
			{
				// The output file name is fixed, so a second export to the same folder targets the
				// same file. Registered copies pass 0, others the location record limit.
				this.currentCatalogue.DumpLocationDataToKml(this.folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "iPBE-iOS-location-tween.kml", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.MinimumCount);
			}
			catch (UnderlyingSqliteException underlyingSqliteException)
			{
				// Only SQLite failures are passed to ReportError before the message box; every
				// other case just shows a message.
				iPhoneBackupExtractor.Program.ReportError(underlyingSqliteException);
				MessageBox.Show("Something bad happened. Contact OU IT reporting the below error.\n");
			}
			catch (MissingPListBackupContentsException missingPListBackupContentsException)
			{
				MessageBox.Show(string.Format("Your backup is legacy and so does not record this information.\n\nMore details:\n{0}", missingPListBackupContentsException.Message));
			}
			catch (FileNotFoundException)
			{
				// FileNotFoundException derives from IOException, so this clause must stay above
				// the IOException one; swapping them is a compile error because the earlier clause
				// would already cover it.
				MessageBox.Show("Unable to read location data from database: most likely the required " + AppleSqliteHelper.GetPertinentDll() + " cannot be found.");
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format("Unable to to find device location data in backup (perhaps your backup is encrypted? or it is legacy with no such data available?);\n\nMore details:\n{0}", ex.Message));
			}
			catch (UnauthorizedAccessException ex2)
			{
				// UnauthorizedAccessException is not an IOException, so its position among these
				// clauses does not change which handler runs.
				MessageBox.Show(string.Format("Insufficient permissions to write file.\n\nMore details:\n{0}", ex2.Message));
			}
			catch (BadImageFormatException)
			{
				// The runtime raises BadImageFormatException when a native library's bitness does
				// not match the process, which is the case this message describes.
				MessageBox.Show("This program must be run on a 32-bit operating system - " + AppleSqliteHelper.GetPertinentDll() + " will not run on your 64-bit one (or is a 64-bit version of that file rather than a 32-bit version?).");
			}
		}

		/// <summary>
		/// Same flow and messages as menuExportLocationsKml_Click, so a change to one usually
		/// belongs in both.
		/// </summary>
		private void DumpLocationsLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			try
			{
				this.currentCatalogue.DumpLocationDataToKml(this.folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "iPBE-iOS-location-tween.kml", iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.MinimumCount);
			}
			catch (UnderlyingSqliteException underlyingSqliteException)
			{
				iPhoneBackupExtractor.Program.ReportError(underlyingSqliteException);
				MessageBox.Show("Something bad happened. Contact OU IT reporting the below error.\n");
			}
			catch (MissingPListBackupContentsException missingPListBackupContentsException)
			{
				MessageBox.Show(string.Format("Your backup is legacy and so does not record this information.\n\nMore details:\n{0}", missingPListBackupContentsException.Message));
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("Unable to read location data from database: most likely the required " + AppleSqliteHelper.GetPertinentDll() + " cannot be found.");
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format("Unable to to find device location data in backup (perhaps your backup is encrypted? or it is legacy with no such data available?);\n\nMore details:\n{0}", ex.Message));
			}
			catch (UnauthorizedAccessException ex2)
			{
				MessageBox.Show(string.Format("Insufficient permissions to write file.\n\nMore details:\n{0}", ex2.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show("This program must be run on a 32-bit operating system - " + AppleSqliteHelper.GetPertinentDll() + " will not run on your 64-bit one (or is a 64-bit version of that file rather than a 32-bit version?).");
			}
		}

		/// <summary>
		/// Exports locations from a database file chosen by the user rather than from the loaded
		/// catalogue.
		/// </summary>
		private void mapCsv_Click(object sender, EventArgs e)
		{
			// Setting the filter before showing the dialog keeps the "All Files" filter that
			// mapKml_Click leaves behind from carrying over.
			this.openFileDialog.Filter = LocationFileFilter;
			// Because || short-circuits, the folder dialog only appears after a file was picked;
			// cancelling either dialog ends the export.
			if (this.openFileDialog.ShowDialog() != DialogResult.OK || this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			try
			{
				// The target passed is a folder plus a file-name prefix with no extension, unlike
				// the full .kml path used for catalogue exports.
				SqliteSerialisationHelper.DumpLocationDataToCsv(this.folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "iPBE-iOS-location-", this.openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.MinimumCount);
			}
			catch (UnderlyingSqliteException underlyingSqliteException)
			{
				iPhoneBackupExtractor.Program.ReportError(underlyingSqliteException);
				MessageBox.Show("Something bad happened. Contact OU IT reporting the below error.\n\n");
			}
			catch (MissingPListBackupContentsException missingPListBackupContentsException)
			{
				MessageBox.Show(string.Format("Your backup is legacy and so does not record this information.\n\nMore details:\n{0}", missingPListBackupContentsException.Message));
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("Unable to read location data from database: most likely the required " + AppleSqliteHelper.GetPertinentDll() + " cannot be found.");
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format("Unable to to find device location data in backup (perhaps your backup is encrypted? or it is legacy with no such data available?);\n\nMore details:\n{0}", ex.Message));
			}
			catch (UnauthorizedAccessException ex2)
			{
				MessageBox.Show(string.Format("Insufficient permissions to write file.\n\nMore details:\n{0}", ex2.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show("This program must be run on a 32-bit operating system - " + AppleSqliteHelper.GetPertinentDll() + " will not run on your 64-bit one (or is a 64-bit version of that file rather than a 32-bit version?).");
			}
		}

		/// <summary>
		/// KML counterpart of mapCsv_Click: it reads from a user-chosen file instead of the loaded
		/// catalogue.
		/// </summary>
		private void mapKml_Click(object sender, EventArgs e)
		{
			// The open dialog is shared with mapCsv_Click, which sets the location database filter,
			// so the filter has to be reset here on every click.
			this.openFileDialog.Filter = "All Files|*.*";
			// The source file is asked for first, then the destination folder; cancelling either
			// returns before any export.
			if (this.openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (this.folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			try
			{
				// Gets the same prefix-only target and the same registration-dependent count as
				// the CSV export.
				SqliteSerialisationHelper.DumpLocationDataToKml(this.folderBrowserDialog.SelectedPath + Path.DirectorySeparatorChar + "iPBE-iOS-location-", this.openFileDialog.FileName, iPhoneBackupExtractor.Program.IsRegistered ? 0 : iPhoneBackupExtractor.Program.MinimumCount);
			}
			catch (UnderlyingSqliteException underlyingSqliteException)
			{
				iPhoneBackupExtractor.Program.ReportError(underlyingSqliteException);
				MessageBox.Show("Something bad happened. Contact OU IT reporting the below error.\n\n");
			}
			catch (MissingPListBackupContentsException missingPListBackupContentsException)
			{
				MessageBox.Show(string.Format("Your backup is legacy and so does not record this information.\n\nMore details:\n{0}", missingPListBackupContentsException.Message));
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("Unable to read location data from database: most likely the required " + AppleSqliteHelper.GetPertinentDll() + " cannot be found.");
			}
			catch (IOException ex)
			{
				MessageBox.Show(string.Format("Unable to to find device location data in backup (perhaps your backup is encrypted? or it is legacy with no such data available?);\n\nMore details:\n{0}", ex.Message));
			}
			catch (UnauthorizedAccessException ex2)
			{
				MessageBox.Show(string.Format("Insufficient permissions to write file.\n\nMore details:\n{0}", ex2.Message));
			}
			catch (BadImageFormatException)
			{
				MessageBox.Show("This program must be run on a 32-bit operating system - " + AppleSqliteHelper.GetPertinentDll() + " will not run on your 64-bit one (or is a 64-bit version of that file rather than a 32-bit version?).");
			}
		}

		/// <summary>
		/// Releases the designer-created components together with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose, not during finalisation, when
			// other managed objects may already be gone.
			if (disposing)
			{
				// components can be null when the designer created nothing that needs it, so it is
				// checked first.
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			// The base call runs on both paths so the Form releases its own resources.
			base.Dispose(disposing);
		}
	}
}
