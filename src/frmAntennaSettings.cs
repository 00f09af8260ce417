/*
 * Runs ExAntSet.exe from the application folder with no arguments and parses the /u: and /l: lines
 * it prints into Antenna lists, which are bound to the upper and lower combo boxes. On OK the
 * chosen short names become one argument string. That string is used to run the tool now, to
 * register it under the machine RunOnce key after copying the exe into a Program Files folder, and
 * to write a batch file. Each of the three is optional. The Enabled state that Load gives each
 * combo decides which arguments, labels, file names and checks apply later. RunCommandLine runs a
 * process and keeps its stdout for a later getOutput call.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Security.Principal;

using Microsoft.Win32;

namespace AntennaSwitch_RunOnce

{
    public partial class frmAntennaSettings : Form
    {
        public frmAntennaSettings ()
        {
            InitializeComponent();
        }

        private void frmAntennaSettings_Load (object sender, EventArgs e)
        {
            // Launches the tool with empty arguments so that it lists its options. If ExAntSet.exe
            // is not beside the application, Process.Start throws here.
            RunCommandLine rc = new RunCommandLine();
            rc.RunWithRedirect(getCmdline(), "");
            string strOutput = rc.getOutput();

            ArrayList upper = getUpperAntennaOptions(strOutput);
            // Each list starts with a blank placeholder, so a count of 1 means the tool reported
            // no options for this position. The combo's Enabled flag then acts as "this antenna
            // exists" for validCheck, getFileName and getCmdWithOptions.
            if (upper.Count <= 1)
            {
                cmbUpper.Enabled = false;
            }
            else
            {
                cmbUpper.DataSource = upper;
                cmbUpper.DisplayMember = "LongName";
                cmbUpper.ValueMember = "ShortName";
            }
        
            ArrayList lower = getLowerAntennaOptions(strOutput);
            if (lower.Count <= 1)
            {
                cmbLower.Enabled = false;
            }
            else
            {
                cmbLower.DataSource = lower;
                cmbLower.DisplayMember = "LongName";
                cmbLower.ValueMember = "ShortName";
            }

            // With only lower options available, the lower combo is treated as the external
            // antenna, and the label and later error text change to match.
            if (!cmbUpper.Enabled && cmbLower.Enabled)
            {
                lblUpper.Enabled = false;
                lblLower.Text = "External Antenna";
            }

            // With neither antenna available, only Cancel remains usable.
            if (!cmbLower.Enabled && !cmbUpper.Enabled)
            {
                btnOK.Enabled = false;
                chkReg.Enabled = false;
                chkScript.Enabled = false;
                chkApply.Enabled = false;
            }

        }

        /// <summary>
        /// Multiline makes ^ and $ match per line, and a trailing \r is absorbed by \s*. Example: "
        /// /u:top1 (Top Whip)" gives ShortName "top1" (group 1) and LongName "Top Whip" (group 2).
        /// Note the constructor takes the long name first.
        /// </summary>
        private ArrayList getUpperAntennaOptions(string consoleOutput)
        {
                ArrayList options = new ArrayList();
                // This blank entry is selected first, and its empty ShortName is what validCheck
                // rejects.
                options.Add(new Antenna("", ""));

                string pattern = @"^\s*/u:(\w+)\s+\((.+)\)\s*$";
                foreach (Match m in Regex.Matches(consoleOutput, pattern, RegexOptions.IgnoreCase|RegexOptions.Multiline))
                {
                    options.Add(new Antenna(m.Groups[2].Value, m.Groups[1].Value));
                }

                return options;
        }

        private ArrayList getLowerAntennaOptions(string consoleOutput)
        {
            ArrayList options = new ArrayList();
            options.Add(new Antenna("", ""));

            string pattern = @"^\s*/l:(\w+)\s+\((.+)\)\s*$";
            foreach (Match m in Regex.Matches(consoleOutput, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline))
            {
                options.Add(new Antenna(m.Groups[2].Value, m.Groups[1].Value));
            }

            return options;
        }


        private bool HasNoChange(string consoleOutput)
        {
            string pattern = @"Sucess.*No\s*Change";

            return (Regex.IsMatch(consoleOutput,pattern, RegexOptions.IgnoreCase));
        }

        private void btnCancel_Click (object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Steps run in a fixed order: apply now, register for the next boot, then write the
        /// script. The form closes afterwards even if the utility reported an error.
        /// </summary>
        private void btnOK_Click (object sender, EventArgs e)
        {
            if (!validCheck())
            {
                return;
            }

            if (chkApply.Checked == true)
            {
                runUtility();
            }

            if (chkReg.Checked == true)
            {
                // The exe is copied out of the application folder so the RunOnce command keeps
                // working without it. The path is quoted because Program Files contains spaces,
                // giving e.g. "...\ExAntenna\ExAntSet.exe" /u:top1 /l:bot2.
                string targetFolder = getLorvolinFolder();
                copyFiles(targetFolder);

                writeRegistry("\"" + Path.Combine(targetFolder, "ExAntSet.exe") + "\" " + getCmdWithOptions());
            }

            if (chkScript.Checked == true)
            {
                    CreateScript();
            }
            
            this.Close();
        }

        private bool validCheck()
        {
            // Rejects OK unless at least one of the three actions is chosen.
            if ((chkReg.Checked == false) && (!chkScript.Checked) && (chkApply.Checked == false))
            {
                MessageBox.Show("Please check at least one check box!");
                return false;
            }
            // SelectedValue is the bound ShortName, which is "" only for the placeholder. Disabled
            // combos have no data source, so they are skipped.
            if ((cmbUpper.Enabled) && (cmbUpper.SelectedValue.ToString() == ""))
            {
                MessageBox.Show("Upper Antenna is not set to a valid value!");
                return false;
            }
            if ((cmbLower.Enabled) && (cmbLower.SelectedValue.ToString() == ""))
            {
                string str = "Lower Antenna is not set to a valid value!";
                if (!cmbUpper.Enabled)
                {
                    str = "External Antenna is not set to a valid value!";
                }
                MessageBox.Show(str);
                return false;
            }

            return true;
        }

        private void runUtility()
        {
            RunCommandLine rc = new RunCommandLine();
            // Uses the same argument string that the script and registry entry use. A nonzero exit
            // code shows the tool's stdout as the error text, and stderr is not part of that text.
            int nResult = rc.RunWithRedirect(getCmdline(), getCmdWithOptions());

            string strOutput = rc.getOutput();
            if (nResult != 0)
            {
              MessageBox.Show(strOutput, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return;
        }

        /// <summary>
        /// Replaces any existing file of the same name and always returns true.
        /// </summary>
        private bool CreateScript()
        {


            string file = getFileName();
            if (File.Exists(file))
            {
                File.Delete(file);
            }

            TextWriter tw = new StreamWriter(file);

            tw.WriteLine("ECHO OFF");
            tw.WriteLine("PUSHD .");
            // Switches to the batch file's own folder so .\ExAntSet.exe resolves to the copy
            // beside it. PUSHD and POPD restore the caller's directory.
            tw.WriteLine("CD /d %~dp0");
            tw.WriteLine(".\\ExAntSet.exe " + getCmdWithOptions());
            tw.WriteLine("POPD");
            tw.Close();

          
            return true;
        }




        /// <summary>
        /// Example: upper "top1" and lower "bot2" give "U_top1_L_bot2.bat". With only lower "bot2"
        /// the result is "L_bot2.bat". If only the upper combo is enabled, the lower value is null
        /// and concatenates as empty, giving "U_top1_L_.bat". The file is placed next to
        /// ExAntSet.exe so the script's relative call works.
        /// </summary>
        private string getFileName()
        {
            string strFileName = "";
            if (cmbUpper.Enabled)
            {
                strFileName = "U_" + cmbUpper.SelectedValue + "_L_" + cmbLower.SelectedValue ;
            }
            else
            {
                strFileName =  "L_" + cmbLower.SelectedValue;
            }

            strFileName += ".bat";

            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),strFileName);
        }

        private void copyFiles(string targetFolder)
        {
            File.Copy(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ExAntSet.exe"), Path.Combine(targetFolder,"ExAntSet.exe"), true);
            return;
        }

        private string getLorvolinFolder()
        {
            // The folder is created under Program Files when missing, which normally needs
            // administrator rights.
            string LorvolinFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Lorvolin");
            LorvolinFolder = Path.Combine(LorvolinFolder, "ExAntenna");
            if (!Directory.Exists(LorvolinFolder))
            {
                Directory.CreateDirectory(LorvolinFolder);
            }

            return LorvolinFolder;
        }

        private string getCmdline()
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ExAntSet.exe");
        }

        /// <summary>
        /// Example: both enabled gives "/u:top1 /l:bot2". Lower only gives " /l:bot2", with a
        /// leading space.
        /// </summary>
        private string getCmdWithOptions()
        {
            string options = "";
            if (cmbUpper.Enabled)
            {
                options = "/u:" + cmbUpper.SelectedValue;
            }
            if (cmbLower.Enabled)
            {
                options = options + " /l:" + cmbLower.SelectedValue;
            }

            return options;
        }

        private void writeRegistry(string value)
        { 
            string runOnceKey ="Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";

            // Writing under HKEY_LOCAL_MACHINE needs administrator rights. Windows runs a RunOnce
            // value once at the next startup and then deletes it. Writing again replaces the
            // earlier value of the same name.
            RegistryKey rkSubKey = Registry.LocalMachine.CreateSubKey(runOnceKey);
            rkSubKey.SetValue("ExternalAntenna", value);
            rkSubKey.Close();

        }

       private void frmAntennaSettings_Shown (object sender, EventArgs e)
        {
       }
    }


    /// <summary>
    /// Holds one option from the tool's listing. ShortName and LongName are bound by name through
    /// ValueMember and DisplayMember, so renaming either one breaks the combo binding.
    /// </summary>
    public class Antenna
    {
        private string myShortName;
        private string myLongName;
        public Antenna(string strLongName, string strShortName)
        {
            
            myShortName = strShortName;
            myLongName = strLongName;
        }

        public string ShortName
        {
            get
            {
                return myShortName;
            }
        }

        public string LongName
        {
            get
            {
                return myLongName;
            }
        }
    }

    /// <summary>
    /// getOutput returns the stdout captured by the most recent RunWithRedirect, or null if none
    /// has run yet.
    /// </summary>
    class RunCommandLine
{
    public int RunWithRedirect (string cmdPath, string Arguments)
    {
        Process sProcess = new Process();
        sProcess.StartInfo.UseShellExecute = false;
        sProcess.StartInfo.FileName = cmdPath;
        sProcess.StartInfo.Arguments = Arguments;
        sProcess.StartInfo.RedirectStandardOutput = true;
        sProcess.StartInfo.RedirectStandardError = true;
        sProcess.EnableRaisingEvents = true;
        sProcess.StartInfo.CreateNoWindow = true;
        sProcess.Start();
        // Stderr is drained in the background and stdout is read to the end before waiting for
        // exit, so neither full pipe can block the child.
        sProcess.BeginErrorReadLine();
        mStrOutput = sProcess.StandardOutput.ReadToEnd();
        sProcess.WaitForExit();

        int nExitCode = sProcess.ExitCode;
        sProcess.Dispose();
        return nExitCode;
   }

    public string getOutput()
    {
        return mStrOutput;
    }

    private string mStrOutput;

    }
}
