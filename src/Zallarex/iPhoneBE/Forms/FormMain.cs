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
		/// Fills the summary panel from a loaded catalogue. Export buttons are enabled only for
		/// content types whose count is above zero.
		/// </summary>
		private void UpdateBackupInformationView(BackupCatalogue bc) {
			this.statusIcon.Visible = false;
			this.lblSummaryDeviceType.Text = bc.DeviceType;
			this.lblSummaryLastBackup.Text = bc.LastBackup.ToLongTimeString();
			this.lblDeviceSerial.Text = bc.DeviceSerial;
			this.lblSummaryDeviceFirmware.Text = bc.DeviceFirmware;
			this.lblDeviceIMEI.Text = bc.DeviceIMEI;
			this.lblSummaryLastSuccessful.Text = (bc.Successful ? LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYes : LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulNo) + LanguageSettingsHelper.LanguageBundle.Main.Extraction + (bc.Encrypted ? LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYesEncrypted : LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYesEncryptedNot);
			// The label shows only the last folder name, while the link data carries the full
			// directory path.
			this.lblBackupFolder.Text = new DirectoryInfo(bc.Directory).Name;
			this.lblBackupFolder.Links.Clear();
			this.lblBackupFolder.Links.Add(0, this.lblBackupFolder.Text.Length, bc.Directory);
			// An encrypted backup gets no count queries, and every export button is turned off.
			if(bc.Encrypted) {
				this.btnNotes.Enabled = false;
				this.btnAddressBook.Enabled = false;
				this.btnVCards.Enabled = false;
				this.btnvCalendarFile.Enabled = false;
				this.btnCallHistory.Enabled = false;
				this.btnVoicemails.Enabled = false;
				this.btnVideos.Enabled = false;
				this.btnVoiceMemos.Enabled = false;
				this.btnSMS.Enabled = false;
				this.btnCalendar.Enabled = false;
				this.btnSchedule.Enabled = false;
				this.btnPhotos.Enabled = false;
				this.btnStickies.Enabled = false;
				this.btnMessages.Enabled = false;
				this.btnReminders.Enabled = false;
			} else {
				if(bc.GetVoicemailCount() > 0) {
					this.lblVoicemails.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoicemails, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetVoicemailCount()));
					// The link starts at character 8 and stops 3 characters before the end, so
					// every count format string must keep that shape. For a 30-character text the
					// link covers characters 8 to 26, which is 19 characters. The same rule
					// applies to every count label below.
					this.lblVoicemails.LinkArea = new LinkArea(8, lblVoicemails.Text.Length - 11);
					this.btnVoicemails.Enabled = true;
				} else {
					this.lblVoicemails.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoicemailsNone;
					this.lblVoicemails.Links.Clear();
					this.btnVoicemails.Enabled = false;
				}
				if(bc.GetRecordingsCount() > 0) {
					this.lblVoiceMemos.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoiceMemos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetRecordingsCount()));
					this.lblVoiceMemos.LinkArea = new LinkArea(8, lblVoiceMemos.Text.Length - 11);
					this.btnVoiceMemos.Enabled = true;
				} else {
					this.lblVoiceMemos.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoiceMemosNone;
					this.lblVoiceMemos.Links.Clear();
					this.btnVoiceMemos.Enabled = false;
				}
				if(bc.GetPhotosCount() > 0) {
					this.lblPhotos.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentPhotos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetPhotosCount()));
					this.lblPhotos.LinkArea = new LinkArea(8, lblPhotos.Text.Length - 11);
					this.btnPhotos.Enabled = true;
				} else {
					this.lblPhotos.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentPhotosNone;
					this.lblPhotos.Links.Clear();
					this.btnPhotos.Enabled = false;
				}
				if(bc.GetVideoCount() > 0) {
					this.lblVideos.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVideos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetVideoCount()));
					this.lblVideos.LinkArea = new LinkArea(8, lblVideos.Text.Length - 11);
					this.btnVideos.Enabled = true;
				} else {
					this.lblVideos.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVideosNone;
					this.lblVideos.Links.Clear();
					this.btnVideos.Enabled = false;
				}
				// These counts are read through the SQLite layer. A missing or wrong-architecture
				// native library surfaces as FileNotFoundException or BadImageFormatException, and
				// the message names the library expected for this process. Labels set before the
				// failure keep their new values.
				try {
					if(bc.GetSmsCount() > 0) {
						this.lblSMS.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentSMS, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetSmsCount()));
						this.lblSMS.LinkArea = new LinkArea(8, lblSMS.Text.Length - 11);
						this.btnSMS.Enabled = true;
					} else {
						this.lblSMS.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentSMSNone;
						this.lblSMS.Links.Clear();
						this.btnSMS.Enabled = false;
					}
					if(bc.GetContactsCount() > 0) {
						this.lblContacts.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentContacts, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetContactsCount()));
						this.lblContacts.LinkArea = new LinkArea(8, lblContacts.Text.Length - 11);
						this.btnAddressBook.Enabled = true;
						this.btnVCards.Enabled = true;
						this.btnvCalendarFile.Enabled = true;
					} else {
						this.lblContacts.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentContactsNone;
						this.lblContacts.Links.Clear();
						this.btnAddressBook.Enabled = false;
						this.btnVCards.Enabled = false;
						this.btnvCalendarFile.Enabled = false;
					}
					if(bc.GetHistoryCount() > 0) {
						this.lblCallHistory.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCallHistory, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetHistoryCount()));
						this.lblCallHistory.LinkArea = new LinkArea(8, lblCallHistory.Text.Length - 11);
						this.btnCallHistory.Enabled = true;
					} else {
						this.lblCallHistory.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCallHistoryNone;
						this.lblCallHistory.Links.Clear();
						this.btnCallHistory.Enabled = false;
					}
					// Messages export needs at least one of SMS, contacts or call history, so it
					// is enabled if any of those three counts is above zero.
					btnMessages.Enabled = ((bc.GetSmsCount() > 0) || (bc.GetContactsCount() > 0) || (bc.GetHistoryCount() > 0));
					if(bc.GetCalendarCount() > 0) {
						this.lblCalendar.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCalendar, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetCalendarCount()));
						this.lblCalendar.LinkArea = new LinkArea(8, lblCalendar.Text.Length - 11);
						this.btnCalendar.Enabled = true;
						this.btnSchedule.Enabled = true;
						this.btnReminders.Enabled = true;
					} else {
						this.lblCalendar.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCalendarNone;
						this.lblCalendar.Links.Clear();
						this.btnCalendar.Enabled = false;
						this.btnSchedule.Enabled = false;
						this.btnReminders.Enabled = false;
					}
					if(bc.GetNotesCount() > 0) {
						this.lblNotes.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentNotes, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetNotesCount()));
						this.lblNotes.LinkArea = new LinkArea(8, lblNotes.Text.Length - 11);
						this.btnNotes.Enabled = true;
						this.btnStickies.Enabled = true;
					} else {
						this.lblNotes.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentNotesNone;
						this.lblNotes.Links.Clear();
						this.btnNotes.Enabled = false;
						this.btnStickies.Enabled = false;
					}
					if(bc.GetLocationsCount() > 0) {
						this.lblLocations.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentLocations, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetLocationsCount()));
						this.lblLocations.LinkArea = new LinkArea(8, lblLocations.Text.Length - 11);
						this.btnLocations.Enabled = true;
						this.btnCache.Enabled = true;
					} else {
						this.lblLocations.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentLocationsNone;
						this.lblLocations.Links.Clear();
						this.btnLocations.Enabled = false;
						this.btnCache.Enabled = false;
					}
				} catch(FileNotFoundException e) {
					MessageBox.Show(LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationFileNotFoundException + AppleSqliteHelper.GetPertinentDll() + LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationFileNotFoundException2);
				} catch(BadImageFormatException e) {
					MessageBox.Show(LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationBadImageFormatException + AppleSqliteHelper.GetPertinentDll() + LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationBadImageFormatException2);
				}
			}
			// Only one of the two open-folder labels is visible, chosen by whether the backup is
			// encrypted.
			this.lblOpenBackupFolder.Visible = bc.Encrypted;
			this.lblOpenBackupFolder2.Visible = !bc.Encrypted;
			this.pnlSummary.Visible = true;
			this.btnDeepExtract.Enabled = true;
			this.btnRegister.Enabled = !RegistrationSettingsHelper.Registered;
			this.mnuRegister.Enabled = !RegistrationSettingsHelper.Registered;
			if(RegistrationSettingsHelper.IsRegistrationInvalid("", "", "")) {
				RegistrationSettingsHelper.Registered = false;
			}
			this.btnConfigure.Enabled = true;
			this.btnConfigure.Focus();
		}

		/// <summary>
		/// Adds one backup file to the tree under parentNode. It creates missing folder nodes along
		/// its '/'-separated path and makes sure an icon exists for its extension.
		/// </summary>
		private void UpdateList(TreeNode parentNode, BackupFile backupFile, ImageList.ImageCollection imageList) {
			// The icon key is the lower-cased file extension, so "A.JPG" and "b.jpg" share the key
			// "jpg".
			string imageKey = PelroBex.Util.StringHelper.NoNull(PelroBex.Util.StringHelper.ExtractExtensionFromFilename(backupFile.Filename.ToCharArray())).ToLower();
			RestorationHelper.AddImageCallBack addImage = new RestorationHelper.AddImageCallBack(RestorationHelper.AddImage);
			RestorationHelper.AddIconCallBack addIcon = new RestorationHelper.AddIconCallBack(RestorationHelper.AddIcon);
			System.Drawing.Image img = null;
			Icon icon = null;

			// Files with no extension all share the "unknown" key.
			if(imageKey.Length == 0) {
				imageKey = "unknown";
			}

			// The image list works as a cache, so the system icon is fetched once per extension.
			if(imageList.ContainsKey(imageKey)) {
				img = imageList[imageKey];
			} else {
				icon = ExplorerIconHelper.GetSystemIcon(backupFile.Filename);
				try {
					if(icon == null) {
						// If the shell returns no icon, the embedded folder icon is used instead.
						Stream icons = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zallarex.iPhoneBE.Resources.Folder.ico");
						icon = new Icon(icons);
					}
					// The image list belongs to the UI thread, so additions are marshalled through
					// Invoke once the form has a handle. Before that, or after disposal, the
					// callback runs directly.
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
				img = icon.ToBitmap();
			}

			string[] pathParts = backupFile.Filename.Split('/');
			TreeNodeCollection nodes = parentNode.Nodes;

			// A name without '/' sits directly under parentNode, keyed by the file hash.
			if(pathParts.Length <= 1) {
				nodes.Add(backupFile.GetHash(), pathParts[pathParts.Length - 1], imageKey).SelectedImageKey = imageKey;
				return;
			}

			TreeNode node;
			// Folder nodes are keyed by their own name, so later files with the same prefix reuse
			// the existing node instead of adding a duplicate.
			if(nodes.ContainsKey(pathParts[0])) {
				node = nodes[pathParts[0]];
			} else {
				node = nodes.Add(pathParts[0], pathParts[0], ResourceIds.Folder);
			}

			for(int i = 1; i < pathParts.Length - 1; i++) {
				if(node.GetNodeCount(false) == 0 || !node.Nodes.ContainsKey(pathParts[i])) {
					node = node.Nodes.Add(pathParts[i], pathParts[i], ResourceIds.Folder);
				} else {
					node = node.Nodes[pathParts[i]];
				}
			}

			// For a path of the form "Folder/x/Library", the file contents are decoded as an image
			// and stored under the key x + "Library". For "Folder/App/Library" that key is
			// "AppLibrary". If decoding fails, the extension icon is stored under that key
			// instead.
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
				// The containing folder node and the leaf node both show the decoded image, even
				// when decoding fell back to the extension icon.
				imageKey = pathParts[1] + pathParts[2];
				node.ImageKey = imageKey;
			}

			// Leaves are keyed by hash, so files with the same name in one folder stay separate
			// nodes. The visible text is the last path segment.
			TreeNode child = node.Nodes.Add(backupFile.GetHash(), pathParts[pathParts.Length - 1], imageKey);
			child.SelectedImageKey = imageKey;
		}
	}
}
