/*
 * Fills the main window from a BackupCatalogue and builds the file tree for a backup.
 * ShowCatalogue shows either the summary panel or the password panel, then calls
 * UpdateBackupInformationView. That method fills the device labels and the per-category count
 * links, and it enables the export and view menu items according to which categories have entries.
 * UpdateList places one BackupFile in a TreeView under a given node, creating folder nodes from
 * its '/'-separated path. It adds icons to the given image collection through callbacks, which run
 * through Invoke while the form has a live handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Zallarex.iPhoneBE.Data;
using Zallarex.iPhoneBE.Helpers;
using Zallarex.iPhoneBE.SQL;

namespace Zallarex.iPhoneBE.Forms {
	public partial class FormMain : Form {
		/// <summary>
		/// Writes one catalogue's details into the summary controls and sets each export and view
		/// menu item. Each category follows the same pattern: with a count above zero it shows the
		/// formatted count, sets a link area and enables that category's menu items; with zero it
		/// shows the "none" text, removes the link and disables them.
		/// </summary>
		private void UpdateBackupInformationView(BackupCatalogue bc) {
			this.pictureBoxInfo.Visible = false;
			this.labelDeviceType.Text = bc.DeviceType;
			this.labelLastBackup.Text = bc.LastBackup.ToString();
			this.labelSerial.Text = bc.DeviceSerial;
			this.labelFirmware.Text = bc.DeviceFirmware;
			this.labelImei.Text = bc.DeviceIMEI;
			// The status text joins three pieces in order: the success text, the extraction text,
			// then the encrypted or not-encrypted text.
			this.labelStatus.Text = (bc.Successful ? LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYes : LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulNo) + LanguageSettingsHelper.LanguageBundle.Main.Extraction + (bc.Encrypted ? LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYesEncrypted : LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYesEncryptedNot);
			// The link shows only the last folder name, while the link's data holds the full
			// directory path.
			this.linkLabelFolder.Text = new DirectoryInfo(bc.Directory).Name;
			// Clearing first keeps links from piling up when another catalogue is shown in the
			// same label.
			this.linkLabelFolder.Links.Clear();
			this.linkLabelFolder.Links.Add(0, this.linkLabelFolder.Text.Length, bc.Directory);
			// Encrypted backups get every content export and view item disabled, and none of their
			// counts are queried. The count labels are not rewritten here, but ShowCatalogue hides
			// the summary panel for encrypted backups.
			if(bc.Encrypted) {
				this.menuExportNotes.Enabled = false;
				this.menuExportContactsCsv.Enabled = false;
				this.menuExportContactsVCard.Enabled = false;
				this.menuExportContactsVCards.Enabled = false;
				this.menuExportCalls.Enabled = false;
				this.menuExportVoicemails.Enabled = false;
				this.menuExportVideos.Enabled = false;
				this.menuExportVoiceMemos.Enabled = false;
				this.menuExportTexts.Enabled = false;
				this.menuExportCalendarCsv.Enabled = false;
				this.menuExportCalendarIcal.Enabled = false;
				this.menuExportPhotos.Enabled = false;
				this.menuExportLocationsCsv.Enabled = false;
				this.menuExportLocationsKml.Enabled = false;
				this.menuViewNotes.Enabled = false;
				this.menuViewContacts.Enabled = false;
				this.menuViewCalendar.Enabled = false;
			} else {
				if(bc.GetVoicemailCount() > 0) {
					this.linkLabelVoicemails.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoicemails, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetVoicemailCount()));
					// The link skips the first 8 and the last 3 characters of the formatted text;
					// for a 30-character text, the link runs from index 8 for 19 characters.
					this.linkLabelVoicemails.LinkArea = new LinkArea(8, linkLabelVoicemails.Text.Length - 11);
					this.menuExportVoicemails.Enabled = true;
				} else {
					this.linkLabelVoicemails.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoicemailsNone;
					this.linkLabelVoicemails.Links.Clear();
					this.menuExportVoicemails.Enabled = false;
				}
				if(bc.GetRecordingsCount() > 0) {
					this.linkLabelRecordings.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoiceMemos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetRecordingsCount()));
					this.linkLabelRecordings.LinkArea = new LinkArea(8, linkLabelRecordings.Text.Length - 11);
					this.menuExportVoiceMemos.Enabled = true;
				} else {
					this.linkLabelRecordings.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoiceMemosNone;
					this.linkLabelRecordings.Links.Clear();
					this.menuExportVoiceMemos.Enabled = false;
				}
				if(bc.GetPhotosCount() > 0) {
					this.linkLabelPhotos.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentPhotos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetPhotosCount()));
					this.linkLabelPhotos.LinkArea = new LinkArea(8, linkLabelPhotos.Text.Length - 11);
					this.menuExportPhotos.Enabled = true;
				} else {
					this.linkLabelPhotos.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentPhotosNone;
					this.linkLabelPhotos.Links.Clear();
					this.menuExportPhotos.Enabled = false;
				}
				if(bc.GetVideoCount() > 0) {
					this.linkLabelVideos.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVideos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetVideoCount()));
					this.linkLabelVideos.LinkArea = new LinkArea(8, linkLabelVideos.Text.Length - 11);
					this.menuExportVideos.Enabled = true;
				} else {
					this.linkLabelVideos.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVideosNone;
					this.linkLabelVideos.Links.Clear();
					this.menuExportVideos.Enabled = false;
				}
				// Only the counts from messages through locations are inside this try. If any of
				// them throws one of the two caught exceptions, the remaining updates are skipped,
				// and labels and menus not yet reached keep whatever state they had before.
				try {
					if(bc.GetSmsCount() > 0) {
						this.linkLabelMessages.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentSMS, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetSmsCount()));
						this.linkLabelMessages.LinkArea = new LinkArea(8, linkLabelMessages.Text.Length - 11);
						this.menuExportTexts.Enabled = true;
					} else {
						this.linkLabelMessages.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentSMSNone;
						this.linkLabelMessages.Links.Clear();
						this.menuExportTexts.Enabled = false;
					}
					if(bc.GetContactsCount() > 0) {
						this.linkLabelContacts.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentContacts, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetContactsCount()));
						this.linkLabelContacts.LinkArea = new LinkArea(8, linkLabelContacts.Text.Length - 11);
						this.menuExportContactsCsv.Enabled = true;
						this.menuExportContactsVCard.Enabled = true;
						this.menuExportContactsVCards.Enabled = true;
					} else {
						this.linkLabelContacts.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentContactsNone;
						this.linkLabelContacts.Links.Clear();
						this.menuExportContactsCsv.Enabled = false;
						this.menuExportContactsVCard.Enabled = false;
						this.menuExportContactsVCards.Enabled = false;
					}
					if(bc.GetHistoryCount() > 0) {
						this.linkLabelCalls.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCallHistory, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetHistoryCount()));
						this.linkLabelCalls.LinkArea = new LinkArea(8, linkLabelCalls.Text.Length - 11);
						this.menuExportCalls.Enabled = true;
					} else {
						this.linkLabelCalls.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCallHistoryNone;
						this.linkLabelCalls.Links.Clear();
						this.menuExportCalls.Enabled = false;
					}
					// View Contacts turns on if any one of messages, contacts or call history has
					// entries; for example, 0 messages, 0 contacts and 5 calls still enables it.
					menuViewContacts.Enabled = ((bc.GetSmsCount() > 0) || (bc.GetContactsCount() > 0) || (bc.GetHistoryCount() > 0));
					if(bc.GetCalendarCount() > 0) {
						this.linkLabelCalendar.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCalendar, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetCalendarCount()));
						this.linkLabelCalendar.LinkArea = new LinkArea(8, linkLabelCalendar.Text.Length - 11);
						this.menuExportCalendarCsv.Enabled = true;
						this.menuExportCalendarIcal.Enabled = true;
						this.menuViewCalendar.Enabled = true;
					} else {
						this.linkLabelCalendar.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCalendarNone;
						this.linkLabelCalendar.Links.Clear();
						this.menuExportCalendarCsv.Enabled = false;
						this.menuExportCalendarIcal.Enabled = false;
						this.menuViewCalendar.Enabled = false;
					}
					if(bc.GetNotesCount() > 0) {
						this.linkLabelNotes.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentNotes, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetNotesCount()));
						this.linkLabelNotes.LinkArea = new LinkArea(8, linkLabelNotes.Text.Length - 11);
						this.menuExportNotes.Enabled = true;
						this.menuViewNotes.Enabled = true;
					} else {
						this.linkLabelNotes.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentNotesNone;
						this.linkLabelNotes.Links.Clear();
						this.menuExportNotes.Enabled = false;
						this.menuViewNotes.Enabled = false;
					}
					if(bc.GetLocationsCount() > 0) {
						this.linkLabelLocations.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentLocations, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetLocationsCount()));
						this.linkLabelLocations.LinkArea = new LinkArea(8, linkLabelLocations.Text.Length - 11);
						this.menuExportLocationsCsv.Enabled = true;
						this.menuExportLocationsKml.Enabled = true;
					} else {
						this.linkLabelLocations.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentLocationsNone;
						this.linkLabelLocations.Links.Clear();
						this.menuExportLocationsCsv.Enabled = false;
						this.menuExportLocationsKml.Enabled = false;
					}
				} catch(FileNotFoundException e) {
					// The message is built around the file name from
					// AppleSqliteHelper.GetPertinentDll(), placed between two localised text
					// pieces; BadImageFormatException below uses the same layout.
					MessageBox.Show(LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationFileNotFoundException + AppleSqliteHelper.GetPertinentDll() + LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationFileNotFoundException2);
				} catch(BadImageFormatException e) {
					MessageBox.Show(LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationBadImageFormatException + AppleSqliteHelper.GetPertinentDll() + LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationBadImageFormatException2);
				}
			}
			// These lines run for both encrypted and unencrypted backups, so the password hint and
			// the other-files caption always follow the Encrypted flag.
			this.labelPasswordPrompt.Visible = bc.Encrypted;
			this.labelOtherFilesCaption.Visible = !bc.Encrypted;
			this.panelDeviceInfo.Visible = true;
			if(!iPhoneBackupExtractor.Program.IsRegistered) {
				iPhoneBackupExtractor.Program.IsRegistered = false;
			}
			this.buttonChooseFiles.Enabled = true;
			// Register actions stay enabled only while the program is not registered.
			this.btnRegister.Enabled = !iPhoneBackupExtractor.Program.IsRegistered;
			this.menuHelpRegister.Enabled = !iPhoneBackupExtractor.Program.IsRegistered;
			this.buttonQuit.Enabled = true;
			// Quit gets focus after the view has been filled.
			this.buttonQuit.Focus();
		}

		/// <summary>
		/// Shows a loaded catalogue: its summary, or the password panel for an encrypted backup,
		/// and unlocks the backup list and the menu again.
		/// </summary>
		private void ShowCatalogue(BackupCatalogue catalogue) {
			// The wait and file panels are hidden, and exactly one of the summary and password
			// panels is shown, based on Encrypted.
			this.panelWait.Visible = false;
			this.panelFiles.Visible = false;
			this.panelBackupInfo.Visible = !catalogue.Encrypted;
			this.panelPassword.Visible = catalogue.Encrypted;
			this.UpdateBackupInformationView(catalogue);
			this.labelDeviceTitle.Text = catalogue.DeviceName;
			// The backup list and main menu are enabled again only after the view has been fully
			// updated.
			this.comboBoxBackups.Enabled = true;
			this.menuStripMain.Enabled = true;
		}

		/// <summary>
		/// Adds one backup file to the tree below parentNode, along with any folder nodes its path
		/// needs. The image key comes from the file extension, and the first file with a given
		/// extension registers its icon in imageList. Callbacks run through Invoke while the form
		/// has a handle, and are called directly on the current thread otherwise.
		/// </summary>
		private void UpdateList(TreeNode parentNode, BackupFile backupFile, ImageList.ImageCollection imageList) {
			// The extension is lowercased, so names that differ only in the case of their
			// extension share one image-list entry.
			string imageKey = PelroBex.Util.StringHelper.NoNull(PelroBex.Util.StringHelper.ExtractExtensionFromFilename(backupFile.Filename.ToCharArray())).ToLower();
			RestorationHelper.AddImageCallBack addImage = new RestorationHelper.AddImageCallBack(RestorationHelper.AddImage);
			RestorationHelper.AddIconCallBack addIcon = new RestorationHelper.AddIconCallBack(RestorationHelper.AddIcon);
			System.Drawing.Image img = null;
			Icon icon = null;

			// Files without an extension all share the "unknown" image key.
			if(imageKey.Length == 0) {
				imageKey = "unknown";
			}

			// An image already in the collection for this key is reused; otherwise the shell icon
			// for the file name is fetched.
			if(imageList.ContainsKey(imageKey)) {
				img = imageList[imageKey];
			} else {
				icon = ExplorerIconHelper.GetSystemIcon(backupFile.Filename);
				try {
					// If no system icon is found, the folder icon embedded in the assembly is used
					// instead.
					if(icon == null) {
						using(Stream icons = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zallarex.iPhoneBE.Resources.Folder.ico")) {
							icon = new Icon(icons);
						}
					}
					// Control.Invoke needs a created handle, so it is only called when the handle
					// exists and the form is not disposed.
					if(this.IsHandleCreated && !this.IsDisposed) {
						this.Invoke(addIcon, imageKey, icon, imageList);
					}
				} catch(ArgumentException e) {
					Console.WriteLine("Whoops: file type not recognisable so not added to icon set.");
				}

				if(this.IsHandleCreated && !this.IsDisposed) {
					this.Invoke(addIcon, imageKey, icon, imageList);
				} else {
					addIcon.Invoke(imageKey, icon, imageList);
				}
				// This bitmap is kept as img, which becomes the fallback picture in the Library
				// thumbnail case below.
				img = icon.ToBitmap();
			}

			// For example, "a/b/c.txt" splits into ["a", "b", "c.txt"]. The first two become
			// folder nodes keyed by their names, and "c.txt" becomes the leaf.
			string[] pathParts = backupFile.Filename.Split('/');
			TreeNodeCollection nodes = parentNode.Nodes;

			// A name with no '/' becomes a leaf directly under parentNode, keyed by the file hash.
			if(pathParts.Length <= 1) {
				nodes.Add(backupFile.GetHash(), pathParts[pathParts.Length - 1], imageKey).SelectedImageKey = imageKey;
				return;
			}

			TreeNode node;
			// Top-level folder nodes are found by their name key, so files in the same folder
			// share one node.
			if(nodes.ContainsKey(pathParts[0])) {
				node = nodes[pathParts[0]];
			} else {
				node = nodes.Add(pathParts[0], pathParts[0], ResourceIds.Folder);
			}

			// This walks the middle segments, indexes 1 to Length-2, reusing a child with the same
			// key or creating a folder node. For "a/b/c.txt", only i = 1 ("b") runs. The
			// node-count check returns early for empty collections before ContainsKey is called.
			for(int i = 1; i < pathParts.Length - 1; i++) {
				if(node.GetNodeCount(false) == 0 || !node.Nodes.ContainsKey(pathParts[i])) {
					node = node.Nodes.Add(pathParts[i], pathParts[i], ResourceIds.Folder);
				} else {
					node = node.Nodes[pathParts[i]];
				}
			}

			// For a three-part path "Folder/<name>/Library", the file contents are read as an
			// image and stored under the key <name>+"Library". For example, "Folder/App/Library"
			// gives the key "AppLibrary". Here node is the "App" folder node, and it gets that
			// picture.
			if(pathParts.Length == 3 && pathParts[0] == "Folder" && pathParts[2] == "Library") {
				try {
					System.Drawing.Image idr = System.Drawing.Image.FromStream(backupFile.GetContents());
					if(this.IsHandleCreated && !this.IsDisposed) {
						this.Invoke(addImage, pathParts[1] + pathParts[2], idr, imageList);
					} else {
						addImage.Invoke(pathParts[1] + pathParts[2], idr, imageList);
					}
				} catch(ArgumentException e) {
					if(this.IsHandleCreated && !this.IsDisposed) {
						this.Invoke(addImage, pathParts[1] + pathParts[2], img, imageList);
					} else {
						addImage.Invoke(pathParts[1] + pathParts[2], img, imageList);
					}
				} catch(System.Runtime.InteropServices.ExternalException e) {
					if(this.IsHandleCreated && !this.IsDisposed) {
						this.Invoke(addImage, pathParts[1] + pathParts[2], img, imageList);
					} else {
						addImage.Invoke(pathParts[1] + pathParts[2], img, imageList);
					}
				} catch(MissingPListBackupContentsException e) {
				} catch(OutOfMemoryException e) {
					Console.WriteLine("Syrupy! Out of Memory. Sheesh. Seriously.");
				}
				// The combined key is applied whichever branch ran, so both the folder node and
				// the "Library" leaf added below use it.
				imageKey = pathParts[1] + pathParts[2];
				node.ImageKey = imageKey;
			}

			// Leaves are keyed by the file hash rather than by name. The selected image is set to
			// the same key, so the icon does not change when the node is selected.
			TreeNode child = node.Nodes.Add(backupFile.GetHash(), pathParts[pathParts.Length - 1], imageKey);
			child.SelectedImageKey = imageKey;
		}
	}
}
