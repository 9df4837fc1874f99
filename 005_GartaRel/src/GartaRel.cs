using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace GartaRel
{
    public static class GartaRel
    {
        /// <summary>
        /// This is the path to the version of the ncdump.exe file relavent to this version of windows.
        /// It will be x64 if that is appropriate to this system, else it will default to x86.
        /// </summary>
        public static String PathToNcDumpExe
        {
            get
            {
                String ResultToReturn = "";
                if (Check64.Is64)
                {
                    ResultToReturn = Path.Combine("binNetCDF", "x64", "ncdump.exe");
                }
                else
                {
                    ResultToReturn = Path.Combine("binNetCDF", "x86", "ncdump.exe");
                }

                // The path is resolved against the application's base folder rather than the
                // current working directory.
                ResultToReturn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ResultToReturn);
                if (!File.Exists(ResultToReturn))
                {
                    throw new Exception("Invalid deployment, unable to locate ncdump.exe at: " + ResultToReturn);
                }

                return ResultToReturn;
            }
        }

        private static String TempExtractionPoint
        {
            get
            {
                return Path.Combine(System.IO.Path.GetTempPath(), "SelneNexExtractionPoint");
            }
        }

        /// <summary> Reads N bytes from a file, starting at a given offset.</summary>
        private static byte[] ReadFileBytes(string Filename, int Offset, int N)
        {
            FileStream f = new FileStream(Filename, FileMode.Open, FileAccess.Read);
            byte[] Result;
            try
            {

                // A file shorter than the requested range throws here, which IsCDFFile turns into
                // false.
                if (f.Length < (Offset + N))
                {
                    throw new Exception("File not long enough.");
                }

                Result = new byte[N];

                int Count;

                int TotalCount = 0;
                f.Seek(Offset, SeekOrigin.Begin);
                // Loops because Read may return fewer bytes than asked; stops when the buffer is
                // full or the stream ends.
                while ((Count = f.Read(Result, TotalCount, N - TotalCount)) > 0)
                {
                    TotalCount += Count;
                }
            }
            finally
            {
                f.Close();
            }
            return Result;
        }

        public static bool IsCDFFile(String Filename)
        {
            try
            {
                // The ASCII bytes of "CDF", the netCDF signature. Only these three are checked, so
                // any format version byte after them is accepted.
                byte[] TargetValue = new byte[] { 67, 68, 70 };
                byte[] FileBytes = ReadFileBytes(Filename, 0, TargetValue.Length);
                if (FileBytes == null)
                {
                    return false;
                }

                for (int i = 0; i < TargetValue.Length; i++)
                {
                    if (FileBytes[i] != TargetValue[i])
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

        /// <summary>Converts a single file in memory into a csv format. Assumes zero prior knowledge about the file.</summary>
        public static bool ConvertSingleCDFFile(Byte[] InfileContents, List<String> GroupsToConvert, out String OutfileContents, out String ErrorMessage)
        {
            // GetTempFileName creates an empty file, so every exit path must delete it, including
            // the failed-conversion path below.
            String TempFilename = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(TempFilename, InfileContents);

                String GroupPart = "";
                if ((GroupsToConvert != null) && (GroupsToConvert.Count > 0)) //if we have specified a group then extract only that group
                {
                    // Variables are joined with commas into one quoted argument, so a name
                    // containing a comma is split by the dump tool into two names.
                    GroupPart = "-v " + QuoteArgument(String.Join(",", GroupsToConvert.ToArray())) + " ";
                }

                // "-f c" asks for C-style indices and "-p 9,17" sets float and double precision in
                // digits. The path is quoted because the temp folder may contain spaces.
                if (!RunNcDumpEXE("-f c -p 9,17 " + GroupPart + "\"" + TempFilename + "\"", Path.GetDirectoryName(TempFilename), out OutfileContents, out ErrorMessage))
                {
                    try
                    {
                        File.Delete(TempFilename);
                    }
                    catch
                    {
                    }
                    return false;
                }

                File.Delete(TempFilename);

                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }

            try
            {
                File.Delete(TempFilename);
            }
            catch
            {
            }

            // Reached only after an exception, so the out parameter may be unassigned and must be
            // set here.
            OutfileContents = "";
            return false;
        }

        /// <summary>Wraps a value in quotes so that it is passed to the process as a single argument.</summary>
        private static String QuoteArgument(String Argument)
        {
            StringBuilder Result = new StringBuilder("\"");
            int Backslashes = 0;
            foreach (char c in Argument)
            {
                if (c == '\\')
                {
                    Backslashes++;
                    continue;
                }

                if (c == '"')
                {
                    Result.Append('\\', Backslashes * 2 + 1);
                }
                else
                {
                    Result.Append('\\', Backslashes);
                }
                Backslashes = 0;
                Result.Append(c);
            }
            // Trailing backslashes are doubled so they do not escape the closing quote; "a\"
            // becomes "a\\".
            Result.Append('\\', Backslashes * 2);
            Result.Append('"');
            return Result.ToString();
        }

        public static bool RunNcDumpEXE(String Arguments, String WorkingDirectory, out String StandardOutput, out String ErrorMessage)
        {
            try
            {
                ProcessStartInfo StartInfo = FormatNcDumpProcess();
                StartInfo.Arguments = Arguments;
                StartInfo.WorkingDirectory = WorkingDirectory;

                Process process = System.Diagnostics.Process.Start(StartInfo);

                // Stdout is read to the end before WaitForExit; waiting first could block once the
                // pipe buffer fills. Stderr is drained asynchronously, so large error output
                // cannot stall the tool.
                process.BeginErrorReadLine();
                StandardOutput = process.StandardOutput.ReadToEnd();

                process.WaitForExit();

                // Only a non-zero exit code counts as failure, and any partial output is
                // discarded.
                if (process.ExitCode != 0)
                {
                    ErrorMessage = "Conversion error: " + process.ExitCode.ToString();
                    StandardOutput = "";
                    return false;
                }

                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                StandardOutput = "";
                ErrorMessage = ex.Message;
                return false;
            }
        }

        private static ProcessStartInfo FormatNcDumpProcess()
        {
            // UseShellExecute must be false for the streams to be redirected.
            return new ProcessStartInfo()
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = PathToNcDumpExe,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
        }
    }
}
