/*
 * Deletes a file or a directory by sending it to the recycle bin through the Visual Basic
 * FileSystem helpers, showing only error dialogs.
 */
using System;
using System.Windows.Forms;
using System.Management;
using LADRlib.ActionLog;
using System.Xml.Serialization;
using System.IO;
using SelneNex;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic.FileIO;

namespace LADRlib.Util
{
    /// <summary>
    /// This class deals with recycling of items in an operating system independent way.
    /// </summary>
    public static class Recycle
    {
        public static void DeleteFileOperation(string filePath)
        {
            if (Directory.Exists(filePath))
            {
                // A directory is checked first and removed with DeleteDirectory, which takes its
                // contents with it.
                FileSystem.DeleteDirectory(filePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
            else if (File.Exists(filePath))
            {
                FileSystem.DeleteFile(filePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
            else
            {
                // A path that is neither a directory nor a file is ignored, except in development
                // builds, where it raises an exception.
                if (LADRlibSystem.DEVELOPMENT_VERSION == true)
                {
                    throw new Exception("Attempt to delete file/folder that does not exist.");
                }
            }
        }
    }
}
