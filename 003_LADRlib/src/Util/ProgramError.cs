/*
 * Captures a snapshot of one program error for reporting, and ToString lays it out as a plain-text
 * report. The constructor copies the name, description and exception, then gathers licence and
 * machine details, the open profile and project, the code that triggered the report, and the
 * merged action logs. ProgramErrorHandling writes that text to the error log file and uploads it.
 * Nonce stays zero until the error is registered there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using LADRlib.ActionLog;


namespace LADRlib.Util
{ 
    public class ProgramError
    {
        /// <summary>
        /// Sequence number shown in the report; it is 0 until ProgramErrorHandling.AddError sets
        /// it.
        /// </summary>
        public long Nonce;
        public string Name;
        public string Description;

        public Exception TheException;
        public string CallingCode;
        public string StackTrace;
        public DateTime TimeStamp;

        public string RegistrationDescription;
        public string RegistrationKey;
        public string UserKey;
        public string MachineKey;
        public string SoftwareVersionNumber;
        public string OS;
        public string Profile;
        public string Project;

        public string ActionLog;

        public ProgramError(string _Name, string _Description, Profile WorkingProfile, Project WorkingProject, Exception e)
        {
            Name = _Name;
            Description = _Description;
            TheException = e;

            TimeStamp = DateTime.Now;
            LADRlibLicencingInfo_v1 LicInfo = Licensing.GetLicencingInfo();
            // Owner and licence type are joined with no separator between them.
            RegistrationDescription = LicInfo.LicenceOwner + LicInfo.LicenceTypeLongString;
            RegistrationKey = LicInfo.LicenceKey;
            UserKey = LicInfo.UserKey;
            MachineKey = LicInfo.MachineKey;
            SoftwareVersionNumber = "1.1.07";
            // Combines the machine name, the Windows account name and the OS version string,
            // separated by single spaces.
            OS = Environment.MachineName + " " + System.Security.Principal.WindowsIdentity.GetCurrent().Name + " " + Environment.OSVersion.VersionString;

            // Profile and Project stay null when no profile or project is open, and ToString then
            // prints nothing after their labels.
            if (WorkingProfile != null)
            {
                Profile = WorkingProfile.GUID;
            }

            if (WorkingProject != null)
            {
                Project = WorkingProject.ProjectFileName + " (" + WorkingProject.GUID + ")";
            }

            // Skipping two frames passes over this constructor and its direct caller. For a chain
            // Handler -> ReportError -> new ProgramError, the frame describes Handler. File name
            // and line are filled in only when debug symbols are available.
            StackFrame CallStack = new StackFrame(2, true);
            CallingCode = "Method: " + CallStack.GetMethod() + ", File: " + CallStack.GetFileName() + ", Line: " + CallStack.GetFileLineNumber();
            StackTrace = CallStack.ToString();

            //Gather action logs in order
            List<ActionLogItem> LogItems = new List<ActionLogItem>();
            // Project log entries are added only when a project is open; system log entries are
            // always included.
            if (WorkingProject != null)
            {
                LogItems.AddRange(WorkingProject.ProjectActionLog.GetLog());
            }

            LogItems.AddRange(LADRlibSystem.SystemLog.GetLog());
            // Sorting uses ActionLogItem's own comparison, and the list is then reversed, so the
            // report lists entries in the reverse of that order.
            LogItems.Sort();
            LogItems.Reverse();

            StringBuilder SB = new StringBuilder();
            if (LogItems.Count > 0)
            {
                // The header comes from the first item after the reversal and is written once,
                // before the entries. With no entries, ActionLog is an empty string.
                SB.Append(LogItems[0].HeaderString() + Environment.NewLine);
            }
            foreach (var item in LogItems)
            {
                SB.Append(item.ToString() + Environment.NewLine);
            }
            ActionLog = SB.ToString();

        }


        /// <summary>
        /// Builds the report in fixed sections separated by dashed lines. Runtime details such as
        /// the .NET version, processor count and user name are read when the report is formatted,
        /// not when the error was captured.
        /// </summary>
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            SB.Append("=============================================" + Environment.NewLine);
            SB.Append(TimeStamp.ToString() + Environment.NewLine);
            SB.Append("Error: " + Name + Environment.NewLine); 
            SB.Append("Nonce: " + this.Nonce.ToString() + Environment.NewLine); 
            SB.Append(Description + Environment.NewLine);
            SB.Append("---" + Environment.NewLine);

            SB.Append("Profile: " + Profile + Environment.NewLine);
            SB.Append("Project: " + Project + Environment.NewLine);
            SB.Append("---" + Environment.NewLine);

            SB.Append("Version: " + SoftwareVersionNumber + Environment.NewLine);
            SB.Append("Registration: " + RegistrationDescription + Environment.NewLine);
            SB.Append("Registration Key: " + RegistrationKey + Environment.NewLine);
            SB.Append("User Key: " + UserKey + Environment.NewLine);
            SB.Append("Machine Key: " + MachineKey + Environment.NewLine);
            SB.Append("OS: " + OS + Environment.NewLine);
            SB.Append(".NET Version: " + Environment.Version.ToString() + Environment.NewLine);
            SB.Append("Processor Count: " + System.Environment.ProcessorCount.ToString() + Environment.NewLine);
            SB.Append("64 Bit Process: " + System.Environment.Is64BitProcess.ToString() + Environment.NewLine);
            SB.Append("64 Bit OS: " + System.Environment.Is64BitOperatingSystem.ToString() + Environment.NewLine);
            SB.Append("Machine Name: " + System.Environment.MachineName.ToString() + Environment.NewLine);
            SB.Append("User Name: " + System.Environment.UserName.ToString() + Environment.NewLine);
            SB.Append("User Domain Name: " + System.Environment.UserDomainName.ToString() + Environment.NewLine);
            SB.Append("---" + Environment.NewLine);

            SB.Append("Exception: " + Environment.NewLine + Environment.NewLine);
            // The top exception's message is written first; GetAllExceptions then adds each inner
            // exception's message down the chain.
            if (TheException != null)
            {
                SB.Append(TheException.Message + Environment.NewLine);
                GetAllExceptions(SB, TheException.InnerException);
            }
            SB.Append("---" + Environment.NewLine);

            SB.Append("Exception Stack Trace: " + Environment.NewLine + Environment.NewLine);
            if (TheException != null && TheException.StackTrace != null)
            {
                SB.Append(TheException.StackTrace.Trim() + Environment.NewLine);                
            }
            SB.Append("---" + Environment.NewLine);

            SB.Append("Calling Code: " + Environment.NewLine + Environment.NewLine);
            SB.Append(CallingCode.Trim() + Environment.NewLine);
            SB.Append("---" + Environment.NewLine);

            SB.Append("Stack Trace: " + Environment.NewLine + Environment.NewLine);
            SB.Append(StackTrace.Trim() + Environment.NewLine);
            SB.Append("---" + Environment.NewLine);

            SB.Append("Action Log: " + Environment.NewLine + Environment.NewLine);
            SB.Append(ActionLog.Trim() + Environment.NewLine);





            SB.Append("=============================================" + Environment.NewLine);


            return SB.ToString();
        }


        /// <summary>
        /// Recursively appends each exception's message followed by a five-dash separator, and
        /// stops at a null inner exception. An exception with two nested inner exceptions gives two
        /// message-and-separator pairs.
        /// </summary>
        private void GetAllExceptions(StringBuilder SB, Exception ee)
        {
            if (ee != null)
            {
                SB.Append(ee.Message + Environment.NewLine);
                SB.Append("-----" + Environment.NewLine);
                GetAllExceptions(SB, ee.InnerException);
            }
        }
    }
}
