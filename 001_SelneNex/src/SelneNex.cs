/*
 * Wraps the 7za.exe command-line tool shipped with the application to detect, list, compress and
 * extract 7z archives. Every launch builds its ProcessStartInfo through Format7zipProcess, which
 * picks the x64 or x86 executable from Check64 and redirects all three standard streams. The
 * file-based methods run 7za to completion through Run7ZipEXE. The streaming pair only starts the
 * process and hands it back, so the caller writes or reads its streams and then calls
 * Finish7zipStreaming. Both extraction methods share one temp folder, emptying it before and
 * deleting it after use. Failures caught in try blocks come back as false with the exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SelneNex
{
    /// <summary>
    /// Each name becomes the level switch: Level.ToString() yields for example "mx5", and callers
    /// prefix "-" to pass -mx5.
    /// </summary>
    public enum CompressionLevel7zip { mx0, mx1, mx3, mx5, mx7, mx9 };

    public static class SelneNex
    {
        /// <summary>
        /// Resolved again on every process launch under the application base directory, for example
        /// bin7zip\x64\7za.exe in a 64-bit process, and throws when the file is absent.
        /// </summary>
        static public String PathTo7ZipExe
        {
            get
            {
                String Out = "";
                if (Check64.Is64)
                {
                    Out = Path.Combine("bin7zip", "x64", "7za.exe");
                }
                else
                {
                    Out = Path.Combine("bin7zip", "x86", "7za.exe");
                }
                Out = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Out);
                if (!File.Exists(Out))
                {
                    throw new Exception("Invalid deployment, unable to locate 7za.exe at: " + Out);
                }
                return Out;
            }
        }

        /// <summary>
        /// Uses one fixed folder name, so both extraction methods delete and reuse the same
        /// directory.
        /// </summary>
        static private String TempExtractionPoint
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "SelneNexExtractionPoint");
            }
        }

        /// <summary>
        /// Reads exactly N bytes starting at Offset. Read is called repeatedly because one call may
        /// return fewer bytes; once NSoFar reaches N the requested count is zero, Read returns 0
        /// and the loop ends.
        /// </summary>
        static private byte[] ReadFileBytes(string Filename, int Offset, int N)
        {
            byte[] output;
            FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read);
            try
            {
                // For example, Offset 0 and N 6 on a 4-byte file throws here instead of returning
                // a partly filled buffer.
                if ((int)fs.Length < Offset + N)
                {
                    throw new Exception("File not long enough.");
                }
                output = new byte[N];
                int count;
                int NSoFar = 0;
                fs.Seek(Offset, SeekOrigin.Begin);
                while ((count = fs.Read(output, NSoFar, N - NSoFar)) > 0)
                {
                    NSoFar += count;
                }
            }
            finally
            {
                // Runs even when the length check throws, so the handle is released on every path.
                fs.Close();
            }
            return output;
        }

        /// <summary>
        /// Compares the first six bytes with the 7z signature; any exception, such as a missing
        /// file or one shorter than six bytes, gives false.
        /// </summary>
        static public bool Is7ZipFile(string Filename)
        {
            try
            {
                byte[] b = ReadFileBytes(Filename, 0, 6);
                if (b == null)
                {
                    return false;
                }
                byte[] Signature = { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C };
                for (int i = 0; i < 6; i++)
                {
                    if (b[i] != Signature[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static public bool List7zipFileContents(string Infile, out string[] OutList, out string ErrorMessage)
        {
            ErrorMessage = "";
            OutList = null;

            Process P = null;

            // The path is wrapped in double quotes so one containing spaces reaches 7za as a
            // single argument.
            string Args = @"l """ + Infile + @"""";
            string Result;
            try
            {
                var startinfo = Format7zipProcess();
                startinfo.Arguments = Args;
                P = Process.Start(startinfo);
            }
            catch (Exception E)
            {
                if (P != null)
                {
                    P.Dispose();
                }
                ErrorMessage = E.Message;
                return false;
            }

            // A null process gives false with ErrorMessage left empty.
            if (P == null)
                return false;

            // Blocks until 7za closes its output, so the whole listing is in Result before the
            // process is disposed.
            Result = P.StandardOutput.ReadToEnd();

            P.Dispose();
            try
            {
                string[] Lines = Result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                List<string> Output = new List<string>();

                // A dashed separator line switches collection on and the next one switches it off,
                // so only rows between a pair of separators become names.
                bool ListingFiles = false;
                for (int i = 0; i < Lines.Length; i++)
                {
                    if (ListingFiles)
                    {
                        if (Lines[i].StartsWith("--------------"))
                        {
                            ListingFiles = false;
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(Lines[i]))
                            {
                                // Names start at column 53; rows of 54 characters or fewer are
                                // skipped, and a 60-character row yields characters 53 to 59,
                                // trimmed.
                                if (Lines[i].Length > 54)
                                {
                                    Output.Add(Lines[i].Substring(53).Trim());
                                }
                            }
                        }
                    }
                    else if (Lines[i].StartsWith("--------------"))
                    {
                        ListingFiles = true;
                    }
                }
                OutList = Output.ToArray();
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the output folder if needed and deletes an existing archive before running 7za's
        /// "a" command, since "a" would otherwise add into that archive.
        /// </summary>
        static public bool CompressSingle7zipFile(String Infile, String Outfile, CompressionLevel7zip Level, out String ErrorMessage)
        {
            try
            {
                // An Infile ending in "*" skips the existence check so 7za receives the wildcard.
                // An empty Infile makes Substring throw, and the catch turns that into false.
                if (Infile.Substring(Infile.Length - 1) != "*" && !File.Exists(Infile) && !Directory.Exists(Infile))
                {
                    throw new Exception("Source file not found.");
                }
                if (!Directory.Exists(Path.GetDirectoryName(Outfile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Outfile));
                }
                if (File.Exists(Outfile))
                {
                    File.Delete(Outfile);
                }
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
            // Path.Combine leaves an absolute path unchanged and prefixes a relative one with the
            // current directory. Relative paths must be absolute here because 7za runs with the
            // input's folder as its working directory.
            Infile = Path.Combine(Environment.CurrentDirectory, Infile);
            Outfile = Path.Combine(Environment.CurrentDirectory, Outfile);
            // Produces, for example, a -t7z -mx5 -y "C:\work\out.7z" "C:\work\in.txt", where -y
            // answers every prompt with yes.
            return Run7ZipEXE(@"a -t7z -" + Level.ToString() + @" -y """ + Outfile + @""" """ + Infile + @"""", Path.GetDirectoryName(Infile), out ErrorMessage);
        }

        /// <summary>
        /// Extracts with 7za's "e" command, which drops stored folder paths, into the temp folder
        /// and then moves the single file found there to Outfile.
        /// </summary>
        static public bool DecompressSingle7zipFile(String Infile, String Outfile, out String ErrorMessage)
        {
            //Empty the temp path
            try
            {
                // Deleting and recreating the folder ensures that files left by an earlier run are
                // not counted as extracted.
                if (Directory.Exists(TempExtractionPoint))
                {
                    Directory.Delete(TempExtractionPoint, true);
                }
                if (!Directory.Exists(TempExtractionPoint))
                {
                    Directory.CreateDirectory(TempExtractionPoint);
                }
                if (!Directory.Exists(Path.GetDirectoryName(Outfile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Outfile));
                }
                if (File.Exists(Outfile))
                {
                    File.Delete(Outfile);
                }
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
            Infile = Path.Combine(Environment.CurrentDirectory, Infile);
            if (!Run7ZipEXE(@"e -y """ + Infile + @""" -o""" + TempExtractionPoint + @"""", Path.GetDirectoryName(Infile), out ErrorMessage))
            {
                return false;
            }

            //There should be exactly ONE file in the temp path.  Move it to the outfile.
            try
            {
                // Only top-level files are listed, which is enough because "e" places every
                // extracted file directly in the folder.
                string[] Files = Directory.GetFiles(TempExtractionPoint);
                if (Files.Length == 0)
                {
                    throw new Exception("No files were extracted.");
                }
                if (Files.Length != 1)
                {
                    throw new Exception("This method only extracts single files.");
                }
                // Outfile was deleted at the start, so File.Move does not fail on an existing
                // target.
                File.Move(Files[0], Outfile);
                //Clean up
                if (Directory.Exists(TempExtractionPoint))
                {
                    Directory.Delete(TempExtractionPoint, true);
                }
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Uses 7za's "x" command, which keeps the archive's folder structure, then makes the
        /// extracted tree become OutFolder.
        /// </summary>
        static public bool Decompress7zipFileToFolder(String Infile, String OutFolder, out String ErrorMessage)
        {
            //Empty the temp path
            try
            {
                if (Directory.Exists(TempExtractionPoint))
                {
                    Directory.Delete(TempExtractionPoint, true);
                }
                if (!Directory.Exists(TempExtractionPoint))
                {
                    Directory.CreateDirectory(TempExtractionPoint);
                }
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
            Infile = Path.Combine(Environment.CurrentDirectory, Infile);
            if (!Run7ZipEXE(@"x -y """ + Infile + @""" -o""" + TempExtractionPoint + @"""", Path.GetDirectoryName(Infile), out ErrorMessage))
            {
                return false;
            }

            //Move the files
            try
            {
                // Any existing OutFolder is deleted recursively once extraction has succeeded,
                // because the move or copy below fails if the destination exists.
                if (Directory.Exists(OutFolder))
                {
                    Directory.Delete(OutFolder, true);
                }
                if (File.Exists(OutFolder))
                {
                    File.Delete(OutFolder);
                }
                // Directory.Move only renames, so the files are copied when the temp path and
                // OutFolder are on different volumes.
                if (string.Equals(Path.GetPathRoot(Path.GetFullPath(TempExtractionPoint)), Path.GetPathRoot(Path.GetFullPath(OutFolder)), StringComparison.OrdinalIgnoreCase))
                {
                    // After this rename the temp folder no longer exists, so the clean-up below
                    // only deletes anything after CopyDirectory.
                    Directory.Move(TempExtractionPoint, OutFolder);
                }
                else
                {
                    CopyDirectory(TempExtractionPoint, OutFolder);
                }
                //Clean up
                if (Directory.Exists(TempExtractionPoint))
                {
                    Directory.Delete(TempExtractionPoint, true);
                }
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Starts 7za reading the data to archive from its standard input (-si), stored under the
        /// output file's name, with -bsp2 sending progress to standard error. The caller writes to
        /// Proc.StandardInput and then calls Finish7zipStreaming.
        /// </summary>
        static public bool Begin7zipStreamingCompression(out Process Proc, String Outfile, CompressionLevel7zip Level, out String ErrorMessage)
        {
            String Args;

            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(Outfile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Outfile));
                }

                if (File.Exists(Outfile))
                {
                    File.Delete(Outfile);
                }

            }
            catch (Exception E)
            {
                //There was a problem deleting the previous file or creating the directory
                Proc = null;
                ErrorMessage = E.Message;
                return false;
            }

            // With Outfile "out\data.7z" and mx5 this gives a -t7z -mx5 -y -bsp2 -si"data.7z"
            // "out\data.7z". The path is not made absolute, and with no WorkingDirectory set 7za
            // resolves it from this process's current directory.
            Args = @"a -t7z -" + Level.ToString() + @" -y -bsp2 -si""" + Path.GetFileName(Outfile) + @""" """ + Outfile + @"""";


            try
            {
                var startinfo = Format7zipProcess();
                startinfo.Arguments = Args;
                Proc = Process.Start(startinfo);
                ErrorMessage = "";
                return true;
            }
            catch (Exception E)
            {
                //Couldn't launch the process
                Proc = null;
                ErrorMessage = E.Message;
                return false;
            }
        }

        /// <summary>
        /// The "-so" switch makes 7za write extracted content to standard output, which the caller
        /// reads from Proc.StandardOutput before calling Finish7zipStreaming.
        /// </summary>
        static public bool Begin7zipStreamingDecompression(out Process Proc, String Infile, out String ErrorMessage)
        {
            String Args = @"e -y -so -bsp2 """ + Infile + @"""";


            try
            {
                var startinfo = Format7zipProcess();
                startinfo.Arguments = Args;
                Proc = Process.Start(startinfo);
                ErrorMessage = "";
                return true;
            }
            catch (Exception E)
            {
                //Couldn't launch the process
                Proc = null;
                ErrorMessage = E.Message;
                return false;
            }
        }

        /// <summary>
        /// Closing standard input marks the end of streamed data, which 7za needs before it can
        /// finish an archive. Standard output is closed here too, so a decompressing caller must
        /// have read everything first.
        /// </summary>
        static public bool Finish7zipStreaming(Process Proc, out String ErrorMessage)
        {
            if (Proc == null)
            {
                ErrorMessage = "Process was never created.";
                return false;
            }
            try
            {
                Proc.StandardInput.Flush();
                Proc.StandardInput.Close();
                Proc.StandardOutput.Close();
                Proc.StandardError.Close();
                Proc.WaitForExit();
                // A non-zero exit code is reported as "Compression error" for decompression as
                // well.
                if (Proc.ExitCode != 0)
                {
                    ErrorMessage = "Compression error: " + Proc.ExitCode;
                    return false;
                }
                Proc.StandardError.Close();
                ErrorMessage = "";
                return true;
            }
            catch (Exception E)
            {
                ErrorMessage = E.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs 7za to completion. Standard error is drained asynchronously while standard output
        /// is read synchronously, so neither redirected pipe fills and stalls the process; with no
        /// ErrorDataReceived handler the error text is discarded.
        /// </summary>
        static public bool Run7ZipEXE(String Arguments, String WorkingDirectory, out String ErrorMessage)
        {
            try
            {
                var startinfo = Format7zipProcess();
                startinfo.Arguments = Arguments;
                startinfo.WorkingDirectory = WorkingDirectory;
                Process Proc = Process.Start(startinfo);

                Proc.BeginErrorReadLine();
                Proc.StandardOutput.ReadToEnd();
                Proc.WaitForExit();
                // Only the exit code decides success; output text is ignored.
                if (Proc.ExitCode != 0)
                {
                    //_7Zip exited with errors.
                    ErrorMessage = "Compression error: " + Proc.ExitCode;
                    return false;
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception E)
            {
                //Couldn't run _7Zip
                ErrorMessage = E.Message;
                return false;
            }
        }

        /// <summary>
        /// Recursively recreates Source under Dest. File.Copy does not overwrite, which is safe
        /// here because the caller has just deleted OutFolder.
        /// </summary>
        static private void CopyDirectory(String Source, String Dest)
        {
            Directory.CreateDirectory(Dest);
            foreach (string F in Directory.GetFiles(Source))
            {
                File.Copy(F, Path.Combine(Dest, Path.GetFileName(F)));
            }
            foreach (string D in Directory.GetDirectories(Source))
            {
                CopyDirectory(D, Path.Combine(Dest, Path.GetFileName(D)));
            }
        }

        /// <summary>
        /// Reading PathTo7ZipExe here means a missing executable throws inside each caller's try
        /// block. Since all three streams are redirected, callers must consume or close them.
        /// </summary>
        static private ProcessStartInfo Format7zipProcess()
        {
            return new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = PathTo7ZipExe,
                CreateNoWindow = true,          //Don't print a console
                UseShellExecute = false,        //Allow stream redirect
                RedirectStandardInput = true,   //Accept Stream Input
                RedirectStandardOutput = true,  //Send Stream Output
                RedirectStandardError = true    //Send Status Output
            };
        }

    }
}
