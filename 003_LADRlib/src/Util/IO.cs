using System;
using System.IO;
using System.IO.Compression;

namespace LADRlib.Util
{
    /// <summary>
    /// File helpers for saving and loading projects.
    /// </summary>
    public static class IO
    {
        /// <summary>
        /// The formats a project file can be saved in. XML7ZIP is the XML of the project streamed
        /// into a 7-zip archive; DIRHY1 is a 7-zip archive of a folder (project.xml beside the data
        /// and source files); BIN is the binary-serialised project, gzip-compressed.
        /// </summary>
        public enum FileSaveType
        {
            Unknown,
            XML,
            XML7ZIP,
            BIN,
            DIRHY1
        }

        /// <summary>
        /// Reads a format name as the option "Program.ProjectFileFormat" holds it ("XML7ZIP",
        /// "XML", "BIN", "DIRHY1"); anything else gives Unknown.
        /// </summary>
        public static FileSaveType FileSaveTypeFromString(string Name)
        {
            foreach (FileSaveType Type in Enum.GetValues(typeof(FileSaveType)))
            {
                if (string.Equals(Type.ToString(), (Name ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                    return Type;
            }
            return FileSaveType.Unknown;
        }

        /// <summary>
        /// Tells the format of a saved project from its contents: a 7-zip archive holding
        /// "project.xml" is DIRHY1, any other 7-zip archive XML7ZIP, a gzip stream BIN and a text
        /// file starting with "&lt;" XML. Anything else, or a file that cannot be read, is Unknown.
        /// </summary>
        public static FileSaveType DetermineFileType(string Filename)
        {
            try
            {
                if (!File.Exists(Filename)) return FileSaveType.Unknown;
                if (SelneNex.SelneNex.Is7ZipFile(Filename))
                {
                    if (SelneNex.SelneNex.List7zipFileContents(Filename, out string[] Contents, out string ErrorMessage) && Contents != null)
                    {
                        foreach (string Entry in Contents)
                        {
                            if (string.Equals(Path.GetFileName(Entry.Replace('\\', '/')), "project.xml", StringComparison.OrdinalIgnoreCase))
                                return FileSaveType.DIRHY1;
                        }
                    }
                    return FileSaveType.XML7ZIP;
                }

                byte[] Head = new byte[64];
                int N;
                using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    N = fs.Read(Head, 0, Head.Length);
                }
                if (N >= 2 && Head[0] == 0x1F && Head[1] == 0x8B)
                    return FileSaveType.BIN;

                int i = 0;
                // Skip a UTF-8 byte order mark and leading white space.
                if (N >= 3 && Head[0] == 0xEF && Head[1] == 0xBB && Head[2] == 0xBF) i = 3;
                while (i < N && (Head[i] == ' ' || Head[i] == '\t' || Head[i] == '\r' || Head[i] == '\n')) i++;
                if (i < N && Head[i] == '<')
                    return FileSaveType.XML;
            }
            catch
            {
            }
            return FileSaveType.Unknown;
        }

        /// <summary>
        /// Moves a file, replacing any file already at the destination.
        /// </summary>
        public static void MoveWithOverwrite(string Source, string Destination)
        {
            if (File.Exists(Destination))
                File.Delete(Destination);
            File.Move(Source, Destination);
        }

        /// <summary>
        /// Deletes a file if it is there; a file that cannot be deleted is left as it is.
        /// </summary>
        public static void DeleteIfExists(string Filename)
        {
            try
            {
                if (File.Exists(Filename))
                    File.Delete(Filename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the whole of a memory stream, gzip-compressed, to a file.
        /// </summary>
        public static void WriteToCompressedFileFromMemoryStream(MemoryStream Source, string Filename)
        {
            Source.Position = 0;
            using (FileStream fs = new FileStream(Filename, FileMode.Create, FileAccess.Write))
            using (GZipStream gz = new GZipStream(fs, CompressionMode.Compress))
            {
                Source.CopyTo(gz);
            }
        }

        /// <summary>
        /// Reads a gzip-compressed file into a memory stream, positioned at its start.
        /// </summary>
        public static MemoryStream ReadToMemoryStreamFromCompressedFile(string Filename)
        {
            MemoryStream Result = new MemoryStream();
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (GZipStream gz = new GZipStream(fs, CompressionMode.Decompress))
            {
                gz.CopyTo(Result);
            }
            Result.Position = 0;
            return Result;
        }

        /// <summary>
        /// Reads a whole file, also when another program (such as a spreadsheet) has it open.
        /// </summary>
        public static byte[] ReadAllBytes(string Filename)
        {
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (MemoryStream ms = new MemoryStream())
            {
                fs.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The path a Windows shortcut (.lnk) file points to, read from the shortcut's link
        /// information (local base path followed by the common path suffix). "" when the file is
        /// missing, is not a shortcut or holds no local path.
        /// </summary>
        public static string LnkToFile(string ShortcutFilename)
        {
            try
            {
                if (!File.Exists(ShortcutFilename)) return "";
                byte[] b = File.ReadAllBytes(ShortcutFilename);
                // Shell link header: size 0x4C, then the link flags at 0x14.
                if (b.Length < 0x4E || BitConverter.ToUInt32(b, 0) != 0x4C) return "";
                uint Flags = BitConverter.ToUInt32(b, 0x14);
                int Offset = 0x4C;
                // HasLinkTargetIDList: an ID list, preceded by its size, comes first.
                if ((Flags & 0x1) != 0) Offset += 2 + BitConverter.ToUInt16(b, Offset);
                // HasLinkInfo: without it there is no path to read.
                if ((Flags & 0x2) == 0) return "";
                int LinkInfo = Offset;
                uint LinkInfoFlags = BitConverter.ToUInt32(b, LinkInfo + 8);
                // VolumeIDAndLocalBasePath.
                if ((LinkInfoFlags & 0x1) == 0) return "";
                string BasePath = ReadAnsiString(b, LinkInfo + (int)BitConverter.ToUInt32(b, LinkInfo + 16));
                string Suffix = ReadAnsiString(b, LinkInfo + (int)BitConverter.ToUInt32(b, LinkInfo + 24));
                return BasePath + Suffix;
            }
            catch
            {
                return "";
            }
        }

        private static string ReadAnsiString(byte[] b, int Start)
        {
            int End = Start;
            while (End < b.Length && b[End] != 0) End++;
            return System.Text.Encoding.Default.GetString(b, Start, End - Start);
        }

        /// <summary>
        /// True if both files exist and hold the same bytes.
        /// </summary>
        public static bool FilesContentsAreEqual(string Filename1, string Filename2)
        {
            FileInfo Info1 = new FileInfo(Filename1);
            FileInfo Info2 = new FileInfo(Filename2);
            if (!Info1.Exists || !Info2.Exists) return false;
            if (Info1.Length != Info2.Length) return false;

            using (FileStream fs1 = Info1.OpenRead())
            using (FileStream fs2 = Info2.OpenRead())
            {
                byte[] Buffer1 = new byte[65536];
                byte[] Buffer2 = new byte[65536];
                while (true)
                {
                    int N1 = ReadBlock(fs1, Buffer1);
                    int N2 = ReadBlock(fs2, Buffer2);
                    if (N1 != N2) return false;
                    if (N1 == 0) return true;
                    for (int i = 0; i < N1; i++)
                    {
                        if (Buffer1[i] != Buffer2[i]) return false;
                    }
                }
            }
        }

        private static int ReadBlock(Stream s, byte[] Buffer)
        {
            int Total = 0;
            while (Total < Buffer.Length)
            {
                int N = s.Read(Buffer, Total, Buffer.Length - Total);
                if (N == 0) break;
                Total += N;
            }
            return Total;
        }
    }
}
