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
			this.pictureBoxInfo.Visible = false;
			this.labelDeviceValueLeft1.Text = bc.DeviceType;
			this.labelDeviceValueLeft2.Text = bc.LastBackup.ToString();
			this.labelDeviceValueLeft3.Text = bc.DeviceSerial;
			this.labelDeviceValueRight1.Text = bc.DeviceFirmware;
			this.labelDeviceValueRight2.Text = bc.DeviceIMEI;
			this.labelDeviceValueRight3.Text = (bc.Successful ? LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYes : LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulNo) + LanguageSettingsHelper.LanguageBundle.Main.Extraction + (bc.Encrypted ? LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYesEncrypted : LanguageSettingsHelper.LanguageBundle.Main.SummaryLastSuccessfulYesEncryptedNot);
			// The label shows only the last folder name, while the link data carries the full
			// directory path.
			this.linkLabelDeviceValueLeft4.Text = new DirectoryInfo(bc.Directory).Name;
			this.linkLabelDeviceValueLeft4.Links.Clear();
			this.linkLabelDeviceValueLeft4.Links.Add(0, this.linkLabelDeviceValueLeft4.Text.Length, bc.Directory);
			// An encrypted backup gets no count queries, and every export button is turned off.
			if(bc.Encrypted) {
				this.menuThirdItem8.Enabled = false;
				this.menuThirdItem1.Enabled = false;
				this.menuThirdItem2.Enabled = false;
				this.menuThirdItem3.Enabled = false;
				this.menuThirdItem7.Enabled = false;
				this.menuThirdItem13.Enabled = false;
				this.menuThirdItem12.Enabled = false;
				this.menuThirdItem14.Enabled = false;
				this.menuThirdItem6.Enabled = false;
				this.menuThirdItem4.Enabled = false;
				this.menuThirdItem5.Enabled = false;
				this.menuThirdItem11.Enabled = false;
				this.menuThirdItem9.Enabled = false;
				this.menuThirdItem10.Enabled = false;
				this.menuSecondItem3.Enabled = false;
				this.menuSecondItem1.Enabled = false;
				this.menuSecondItem2.Enabled = false;
			} else {
				if(bc.GetVoicemailCount() > 0) {
					this.linkLabelValueLeft1.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoicemails, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetVoicemailCount()));
					// The link starts at character 8 and stops 3 characters before the end, so
					// every count format string must keep that shape. For a 30-character text the
					// link covers characters 8 to 26, which is 19 characters. The same rule
					// applies to every count label below.
					this.linkLabelValueLeft1.LinkArea = new LinkArea(8, linkLabelValueLeft1.Text.Length - 11);
					this.menuThirdItem13.Enabled = true;
				} else {
					this.linkLabelValueLeft1.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoicemailsNone;
					this.linkLabelValueLeft1.Links.Clear();
					this.menuThirdItem13.Enabled = false;
				}
				if(bc.GetRecordingsCount() > 0) {
					this.linkLabelValueLeft2.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoiceMemos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetRecordingsCount()));
					this.linkLabelValueLeft2.LinkArea = new LinkArea(8, linkLabelValueLeft2.Text.Length - 11);
					this.menuThirdItem14.Enabled = true;
				} else {
					this.linkLabelValueLeft2.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVoiceMemosNone;
					this.linkLabelValueLeft2.Links.Clear();
					this.menuThirdItem14.Enabled = false;
				}
				if(bc.GetPhotosCount() > 0) {
					this.linkLabelValueLeft3.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentPhotos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetPhotosCount()));
					this.linkLabelValueLeft3.LinkArea = new LinkArea(8, linkLabelValueLeft3.Text.Length - 11);
					this.menuThirdItem11.Enabled = true;
				} else {
					this.linkLabelValueLeft3.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentPhotosNone;
					this.linkLabelValueLeft3.Links.Clear();
					this.menuThirdItem11.Enabled = false;
				}
				if(bc.GetVideoCount() > 0) {
					this.linkLabelValueLeft4.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVideos, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetVideoCount()));
					this.linkLabelValueLeft4.LinkArea = new LinkArea(8, linkLabelValueLeft4.Text.Length - 11);
					this.menuThirdItem12.Enabled = true;
				} else {
					this.linkLabelValueLeft4.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentVideosNone;
					this.linkLabelValueLeft4.Links.Clear();
					this.menuThirdItem12.Enabled = false;
				}
				// These counts are read through the SQLite layer. A missing or wrong-architecture
				// native library surfaces as FileNotFoundException or BadImageFormatException, and
				// the message names the library expected for this process. Labels set before the
				// failure keep their new values.
				try {
					if(bc.GetSmsCount() > 0) {
						this.linkLabelValueLeft5.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentSMS, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetSmsCount()));
						this.linkLabelValueLeft5.LinkArea = new LinkArea(8, linkLabelValueLeft5.Text.Length - 11);
						this.menuThirdItem6.Enabled = true;
					} else {
						this.linkLabelValueLeft5.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentSMSNone;
						this.linkLabelValueLeft5.Links.Clear();
						this.menuThirdItem6.Enabled = false;
					}
					if(bc.GetContactsCount() > 0) {
						this.linkLabelValueRight1.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentContacts, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetContactsCount()));
						this.linkLabelValueRight1.LinkArea = new LinkArea(8, linkLabelValueRight1.Text.Length - 11);
						this.menuThirdItem1.Enabled = true;
						this.menuThirdItem2.Enabled = true;
						this.menuThirdItem3.Enabled = true;
					} else {
						this.linkLabelValueRight1.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentContactsNone;
						this.linkLabelValueRight1.Links.Clear();
						this.menuThirdItem1.Enabled = false;
						this.menuThirdItem2.Enabled = false;
						this.menuThirdItem3.Enabled = false;
					}
					if(bc.GetHistoryCount() > 0) {
						this.linkLabelValueRight2.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCallHistory, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetHistoryCount()));
						this.linkLabelValueRight2.LinkArea = new LinkArea(8, linkLabelValueRight2.Text.Length - 11);
						this.menuThirdItem7.Enabled = true;
					} else {
						this.linkLabelValueRight2.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCallHistoryNone;
						this.linkLabelValueRight2.Links.Clear();
						this.menuThirdItem7.Enabled = false;
					}
					// Messages export needs at least one of SMS, contacts or call history, so it
					// is enabled if any of those three counts is above zero.
					menuSecondItem1.Enabled = ((bc.GetSmsCount() > 0) || (bc.GetContactsCount() > 0) || (bc.GetHistoryCount() > 0));
					if(bc.GetCalendarCount() > 0) {
						this.linkLabelValueRight3.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCalendar, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetCalendarCount()));
						this.linkLabelValueRight3.LinkArea = new LinkArea(8, linkLabelValueRight3.Text.Length - 11);
						this.menuThirdItem4.Enabled = true;
						this.menuThirdItem5.Enabled = true;
						this.menuSecondItem2.Enabled = true;
					} else {
						this.linkLabelValueRight3.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentCalendarNone;
						this.linkLabelValueRight3.Links.Clear();
						this.menuThirdItem4.Enabled = false;
						this.menuThirdItem5.Enabled = false;
						this.menuSecondItem2.Enabled = false;
					}
					if(bc.GetNotesCount() > 0) {
						this.linkLabelValueRight4.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentNotes, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetNotesCount()));
						this.linkLabelValueRight4.LinkArea = new LinkArea(8, linkLabelValueRight4.Text.Length - 11);
						this.menuThirdItem8.Enabled = true;
						this.menuSecondItem3.Enabled = true;
					} else {
						this.linkLabelValueRight4.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentNotesNone;
						this.linkLabelValueRight4.Links.Clear();
						this.menuThirdItem8.Enabled = false;
						this.menuSecondItem3.Enabled = false;
					}
					if(bc.GetLocationsCount() > 0) {
						this.linkLabelValueRight5.Text = string.Format(LanguageSettingsHelper.LanguageBundle.Main.SummaryContentLocations, PelroBex.Util.StringHelper.NicelyFormatNumber(bc.GetLocationsCount()));
						this.linkLabelValueRight5.LinkArea = new LinkArea(8, linkLabelValueRight5.Text.Length - 11);
						this.menuThirdItem9.Enabled = true;
						this.menuThirdItem10.Enabled = true;
					} else {
						this.linkLabelValueRight5.Text = LanguageSettingsHelper.LanguageBundle.Main.SummaryContentLocationsNone;
						this.linkLabelValueRight5.Links.Clear();
						this.menuThirdItem9.Enabled = false;
						this.menuThirdItem10.Enabled = false;
					}
				} catch(FileNotFoundException e) {
					MessageBox.Show(LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationFileNotFoundException + AppleSqliteHelper.GetPertinentDll() + LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationFileNotFoundException2);
				} catch(BadImageFormatException e) {
					MessageBox.Show(LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationBadImageFormatException + AppleSqliteHelper.GetPertinentDll() + LanguageSettingsHelper.LanguageBundle.Main.SummaryInformationBadImageFormatException2);
				}
			}
			// Only one of the two open-folder labels is visible, chosen by whether the backup is
			// encrypted.
			this.labelPasswordPrompt.Visible = bc.Encrypted;
			this.labelCaptionLeft6.Visible = !bc.Encrypted;
			this.panelDeviceInfo.Visible = true;
			if(!iPhoneBackupExtractor.Program.IsRegistered) {
				iPhoneBackupExtractor.Program.IsRegistered = false;
			}
			this.buttonInfoAction.Enabled = true;
			this.btnRegister.Enabled = !iPhoneBackupExtractor.Program.IsRegistered;
			this.menuFourthItem2.Enabled = !iPhoneBackupExtractor.Program.IsRegistered;
			this.buttonBottomRight.Enabled = true;
			this.buttonBottomRight.Focus();
		}

		/// <summary>
		/// Shows a loaded catalogue: its summary, or the password panel for an encrypted backup,
		/// and unlocks the backup list and the menu again.
		/// </summary>
		private void ShowCatalogue(BackupCatalogue catalogue) {
			this.panelWait.Visible = false;
			this.panelFiles.Visible = false;
			this.panelBackupInfo.Visible = !catalogue.Encrypted;
			this.panelPassword.Visible = catalogue.Encrypted;
			this.UpdateBackupInformationView(catalogue);
			this.labelDeviceTitle.Text = catalogue.DeviceName;
			this.comboBoxBackups.Enabled = true;
			this.menuStripMain.Enabled = true;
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
						using(Stream icons = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zallarex.iPhoneBE.Resources.Folder.ico")) {
							icon = new Icon(icons);
						}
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
