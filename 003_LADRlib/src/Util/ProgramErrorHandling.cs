/*
 * Keeps recent program errors in memory and hands each new one to background threads that append
 * it to a log file and upload it, each step subject to a system option. AddError numbers the
 * error, stores it in a list capped at 100 entries, and then starts a disk thread and a server
 * thread. Both threads use the report text from ProgramError.ToString and record their outcome in
 * the system log.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using LADRlib.ActionLog;


namespace LADRlib.Util
{
    /// <summary>
    /// This class allows for logging and reporting of automatically generated software bug reports displayed to user.
    /// </summary>
    public class ProgramErrorHandling
    {
        /// <summary>
        /// Holds at most 100 errors, oldest first; AddError changes it only while holding
        /// ProgramErrorsLockingObject.
        /// </summary>
        public List<ProgramError> ProgramErrors = new List<ProgramError>();
        private readonly object ProgramErrorsLockingObject = new object();
        private long ProgramErrorNonce = 0;
        private readonly object DiskSaveLockingObject = new object();

        public long GetNonce()
        {
            // The counter starts at 0, so the first error gets number 1.
            ProgramErrorNonce++;
            return ProgramErrorNonce;
        }

        public void AddError(ProgramError NewError, Profile WorkingProfile)
        {
            // The number is set before the error is stored or logged, so the stored error, the
            // file entry and the upload all carry it.
            NewError.Nonce = GetNonce();

            lock (ProgramErrorsLockingObject)
            {
                ProgramErrors.Add(NewError);
                // When the 101st error is added, the first (oldest) entry is removed, keeping the
                // list at 100.
                while (this.ProgramErrors.Count > 100)
                {
                    ProgramErrors.RemoveAt(0);
                }
            }

            //Log to disk in the background
            bool LogToDisk = true;
            // Without a loaded system configuration, both disk and server logging default to on.
            if (LADRlibSystem.SystemConfig != null)
            {
                LogToDisk = LADRlibSystem.SystemConfig.Options.GetOption("Program.LogProgramErrorsToDisk").BooleanValue;
            }
            if (LogToDisk == true)
            {
                Thread TaskToRun;
                // Each error gets its own thread, so AddError returns without waiting for the file
                // write.
                TaskToRun = new Thread(() =>
                {
                    this.LogToDisk(NewError);
                });
                TaskToRun.Name = "LADRlib.LogErrorToDisk";
                Threading.FormatThread(TaskToRun);                
                TaskToRun.Start();
            }
            else
            {
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "A program error (#" + NewError.Nonce.ToString() + ") occurred. Not logging to disk due to disabled option \"Program.LogProgramErrorsToDisk\". Please consider enabling this option to help with development.");
            }



            bool LogToServer = true;
            if (LADRlibSystem.SystemConfig != null)
            {
                LogToServer = LADRlibSystem.SystemConfig.Options.GetOption("Program.LogProgramErrorsToServer").BooleanValue;
            }
            if (LogToServer == true)
            {
                //Upload to server in the background
                Thread TaskToRun;
                TaskToRun = new Thread(() =>
                {
                    this.LogToServer(NewError);
                });
                TaskToRun.Name = "LADRlib.LogErrorToServer";
                Threading.FormatThread(TaskToRun);                
                TaskToRun.Start();


            }
            else
            {
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "A program error (#" + NewError.Nonce.ToString() + ") occurred. Not logging to server due to disabled option \"Program.LogProgramErrorsToServer\". Please consider enabling this option to help with development.");
            }            
        }

        /// <summary>
        /// Appends the error's report text to the program error log file under a lock, so
        /// concurrent logging threads append one at a time. Any failure is caught and recorded in
        /// the system log rather than passed to the caller.
        /// </summary>
        private void LogToDisk(ProgramError NewError)
        {
            //Lock to avoid multiple threads clobbering each other
            lock (DiskSaveLockingObject)
            {

                try
                {
                    string FileName = LADRlibSystem.GetProgramErrorLogFile();

                    // 200*1024*1024 is 209,715,200 bytes; once the file is larger than that, it is
                    // deleted and this report starts a fresh file.
                    if(File.Exists(FileName) && new FileInfo(FileName).Length > 200*1024*1024 ) //200 meg
                    {
                        File.Delete(FileName);
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "Program error log file has exceeded maximum size of 200MB. It has been restarted.", false, true);
                    }

                    File.AppendAllText(FileName, NewError.ToString());
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Program error (#" + NewError.Nonce.ToString() + ") logged to disk.", false, true);
                }
                catch (Exception e)
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to append Program Error to error report file: " + e.Message );
                }
                
            }


        }

        /// <summary>
        /// Returns early with a warning when no network is available. Otherwise it uploads the
        /// report text, and both a reported failure and a thrown exception become error entries in
        /// the system log.
        /// </summary>
        private void LogToServer(ProgramError NewError)
        {
            //Check if network is available. If not, just return.
            if (LADRlib.Util.Net.IsNetworkAvailable() == false)
            {
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "Unable to upload error report file to server because no network is available.", false, true);
                return;
            }

            try
            {
                string Error;
                bool UploadSuccess = LADRlib.Util.Telemetry.UploadErrorReport(NewError.ToString(), out Error);
                if (UploadSuccess == false)
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to upload error report file to server: " + Error, false, true);
                }
                else
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Program error (#" + NewError.Nonce.ToString() + ") logged to server.", false , true);
                }
            }
            catch (Exception e)
            {
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to upload Program Error to server: " + e.Message , false, true);
            }
        }


    }
}
