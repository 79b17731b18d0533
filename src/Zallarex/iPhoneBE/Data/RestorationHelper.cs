/*
 * RestorationHelper writes backup entries to disk and offers small WinForms helpers. RestoreFile
 * builds the target path by joining the destination folder with the entry name passed through
 * CleanRestorePath. It checks that the full path stays inside that folder, creates missing
 * directories, refuses to overwrite an existing file, and then lets BackupFile.WriteContents write
 * the data. The caught failures are rethrown as RestorationException with a message naming the
 * path. The other methods check tree nodes recursively, report exceptions in a dialog, and add
 * images or icons to an ImageList collection with the same signatures as the two callback
 * delegates.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Zallarex.iPhoneBE.Data
{
    /// <summary>
    /// Provides tools for backup restoration.
    /// </summary>
    public static class RestorationHelper
    {
        #region Delegate declarations

        /// <summary>
        /// Has the same signature as AddIcon, so AddIcon can be bound to it.
        /// </summary>
        public delegate void AddIconCallBack(string key, Icon icon,
            ImageList.ImageCollection images);

        /// <summary>
        /// Has the same signature as AddImage, so AddImage can be bound to it.
        /// </summary>
        public delegate void AddImageCallBack(string key, Image image,
            ImageList.ImageCollection images);

        #endregion Delegate declarations

        /// <summary>
        ///  Removes invalid characters and turns '/' and '\' into the directory separator
        /// </summary>
        /// <param name="path">Raw filename</param>
        /// <returns>Sanitized filename</returns>
        public static string CleanRestorePath(string path)
        {
            StringBuilder buffer = new StringBuilder();
            // Characters listed in Program.InvalidFileNameChars are dropped, not replaced, so "a?b"
            // becomes "ab". Both '/' and '\' map to the platform separator, so backup paths become
            // nested folders.
            foreach (char c in path)
            {
                bool validChar = true;
                // Each input character is checked by a linear scan of the invalid list, so the
                // cost grows with path length times list size.
                foreach (char x in iPhoneBackupExtractor.Program.InvalidFileNameChars)
                {
                    if (c == x)
                    {
                        validChar = false;
                        break;
                    }
                }
                if (!validChar)
                {
                    continue;
                }
                if (c == '/')
                {
                    buffer.Append(Path.DirectorySeparatorChar);
                }
                else if (c == '\\')
                {
                    buffer.Append(Path.DirectorySeparatorChar);
                }
                else
                {
                    buffer.Append(c);
                }
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Save backup file to disk
        /// </summary>
        /// <param name="file">File object to write</param>
        /// <param name="filename">Folder to write the file into</param>
        /// <exception cref="RestorationException">Error writing to file</exception>
        public static void RestoreFile(BackupFile file, string filename)
        {
            FileInfo info;

            string folder = filename;
            // The parameter is reused: folder keeps the destination directory and filename becomes
            // the full target path. For example, folder C:\out and entry "Media/a.jpg" give
            // C:\out\Media\a.jpg on Windows.
            filename = filename + Path.DirectorySeparatorChar + CleanRestorePath(file.Filename);

            try
            {
                info = new FileInfo(filename);
                // The trailing separator stops a sibling such as C:\out2 from matching the prefix
                // C:\out\. FileInfo.FullName is already normalized, so an entry whose ".."
                // segments climb out of the folder fails this prefix test.
                string folderPath = Path.GetFullPath(folder + Path.DirectorySeparatorChar);
                if (!info.FullName.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase))
                {
                    // This is thrown before any directory is created, and the catch clauses below
                    // do not handle it, so it reaches the caller unchanged.
                    throw new RestorationException("Path to extracted file (" + filename +
                        ") lies outside the destination folder.");
                }
                if (!Directory.Exists(info.DirectoryName))
                {
                    // CreateDirectory also creates any missing intermediate folders.
                    Directory.CreateDirectory(info.DirectoryName);
                }
            }
            catch (PathTooLongException e)
            {
                throw new RestorationException("Path to extracted file (" + filename + ") is too long.", e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new RestorationException("Unauthorized attempt to create folder " + filename + ".", e);
            }

            // The existence check runs after the folders are created, so a rejected file can still
            // leave new empty folders behind.
            if (info.Exists)
            {
                throw new RestorationException("Destination file (" + filename + ") already exists.");
            }

            try
            {
                // The catch order matters: FileNotFoundException derives from IOException, so it
                // must come first to get its own message.
                file.WriteContents(filename);
            }
            catch (FileNotFoundException e)
            {
                throw new RestorationException("Expected backup file (" + filename +
                    ") not found in backup." + "\r\n" + e.Message + "\r\n" +
                    "This is possibly part of an application's bundle and won't affect restoration.", e);
            }
            catch (IOException e)
            {
                throw new RestorationException("Expected backup file (" + filename +
                    ") corrupted or missing." + "\r\n" + e.Message + "\r\n" +
                    "This is possibly part of an application's bundle and won't affect restoration.", e);
            }
            catch (MissingPListBackupContentsException e)
            {
                throw new RestorationException("File " + file.Source +
                    " tried to read backup contents from file (" + filename + ") missing from this .mdbackup.", e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new RestorationException("Write access privileges required for path (" + filename + ").", e);
            }
        }

        /// <summary>
        /// Sets Checked to isChecked on each node and then recurses into its children, so a whole
        /// subtree ends up in one state, with parents set before their children.
        /// </summary>
        public static void SetChildren(TreeNodeCollection nodes, bool isChecked, System.Collections.Generic.List<string> nodeNames)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = isChecked;
                SetChildren(node.Nodes, isChecked, nodeNames);
            }
        }

        /// <summary>
        /// Reports thread exception
        /// </summary>
        /// <param name="e">Exception providing details</param>
        public static void ShowThreadException(Exception e)
        {
            // Exception.ToString includes the type, the message and the stack trace.
            string message = e.ToString();
            // Caps the text shown in the dialog at 2000 characters; the full exception still goes
            // to Program.ReportError.
            if (message.Length > 2000)
            {
                message = message.Substring(0, 2000);
            }
            // The exception is reported before the modal dialog blocks the thread until the user
            // dismisses it.
            iPhoneBackupExtractor.Program.ReportError(e);
            MessageBox.Show("Unexpected error:\r\n" + message, "Error", MessageBoxButtons.OK);
        }

        public static void AddImage(string key, Image image,
            ImageList.ImageCollection images)
        {
            // The image is stored under key, so later lookups can refer to it by that name.
            images.Add(key, image);
        }

        public static void AddIcon(string key, Icon icon,
            ImageList.ImageCollection images)
        {
            images.Add(key, icon);
        }
    }
}
