using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace AntennaSwitch_RunOnce.Tests
{
    /// <summary>
    /// Drives the real form, as a user would, against the ExAntSet.exe stand-in beside this exe.
    /// </summary>
    [TestFixture]
    public class frmAntennaSettingsTests
    {
        const string BothLists = "u U1 First upper\nu U2 Second upper\nl L1 First lower\nl L2 Second lower\n";
        const string LowerOnly = "l L1 First lower\nl L2 Second lower\n";
        const string RunOnceKey = "Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce";

        static readonly string Folder = Path.GetDirectoryName(Application.ExecutablePath);
        static readonly string UnitFile = Path.Combine(Folder, "unit.txt");
        static readonly string SettingFile = Path.Combine(Folder, "setting.txt");
        /// <summary>
        /// The Register test expects the utility copied into an ExAntenna subfolder here; TearDown
        /// removes the whole folder recursively.
        /// </summary>
        static readonly string LorvolinFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Lorvolin");

        /// <summary>
        /// Tests overwrite unit.txt, so its content at the start of each test is kept here and
        /// written back afterwards.
        /// </summary>
        string shippedUnit;
        /// <summary>
        /// Only the most recently opened form; Open disposes the previous one before replacing it.
        /// </summary>
        frmAntennaSettings form;

        [SetUp]
        public void SaveUnit ()
        {
            shippedUnit = File.ReadAllText(UnitFile);
        }

        [TearDown]
        public void CleanUp ()
        {
            form.Dispose();
            File.WriteAllText(UnitFile, shippedUnit);
            // File.Delete and DeleteValue with false both ignore a missing file or value, so
            // clean-up works whichever actions a test took.
            File.Delete(SettingFile);
            foreach (string script in Directory.GetFiles(Folder, "*.bat"))
            {
                File.Delete(script);
            }
            if (Directory.Exists(LorvolinFolder))
            {
                Directory.Delete(LorvolinFolder, true);
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RunOnceKey, true))
            {
                key?.DeleteValue("ExternalAntenna", false);
            }
        }

        [Test]
        public void Opening_FillsTheListsFromTheUtility ()
        {
            Open(BothLists);
            ComboBox upper = Find<ComboBox>("cmbUpper"), lower = Find<ComboBox>("cmbLower");
            // Three items: the placeholder at index 0 plus the two upper codes from BothLists.
            Assert.AreEqual(3, upper.Items.Count);
            Assert.AreEqual(3, lower.Items.Count);
            // Upper index 2 is the second upper line, U2; lower index 1 is the first lower line,
            // L1.
            Choose(2, 1);
            Assert.AreEqual("Second upper", upper.Text);
            Assert.AreEqual("U2", upper.SelectedValue);
            Assert.AreEqual("First lower", lower.Text);
            Assert.AreEqual("L1", lower.SelectedValue);

            // With no upper lines the upper list is disabled and the lower label is expected to
            // read "External Antenna".
            Open(LowerOnly);
            Assert.IsFalse(Find<ComboBox>("cmbUpper").Enabled);
            Assert.IsFalse(Find<Label>("lblUpper").Enabled);
            Assert.AreEqual("External Antenna", Find<Label>("lblLower").Text);
            Assert.IsTrue(Find<Button>("btnOK").Enabled);

            // An empty unit file leaves nothing to choose, so every input and OK are expected
            // disabled.
            Open("");
            foreach (string name in new[] { "cmbUpper", "cmbLower", "btnOK", "chkApply", "chkReg", "chkScript" })
            {
                Assert.IsFalse(form.Controls[name].Enabled, name);
            }
        }

        [Test]
        public void Apply_RunsTheUtilityWithTheChosenOptions ()
        {
            Open(BothLists);
            Choose(1, 2, "chkApply");
            // Null means success shows no message box.
            Assert.IsNull(ClickReadingBox("btnOK"));
            // The stub joins its arguments with a space, so this proves the upper option is passed
            // before the lower.
            Assert.AreEqual("/u:U1 /l:L2" + Environment.NewLine, File.ReadAllText(SettingFile));
            Assert.IsTrue(form.IsDisposed);
        }

        [Test]
        public void Register_CopiesTheUtilityAndWritesRunOnce ()
        {
            Open(BothLists);
            Choose(2, 1, "chkReg");
            ClickReadingBox("btnOK");
            string copy = Path.Combine(LorvolinFolder, "ExAntenna", "ExAntSet.exe");
            CollectionAssert.AreEqual(File.ReadAllBytes(Path.Combine(Folder, "ExAntSet.exe")), File.ReadAllBytes(copy));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RunOnceKey))
            {
                // The value quotes the copied path and appends the options chosen above, U2 then
                // L1.
                Assert.AreEqual("\"" + copy + "\" /u:U2 /l:L1", key.GetValue("ExternalAntenna"));
            }
            // Registering alone must not run the utility.
            Assert.IsFalse(File.Exists(SettingFile));
        }

        [Test]
        public void Script_IsSavedBesideTheProgram ()
        {
            Open(BothLists);
            Choose(2, 2, "chkScript");
            ClickReadingBox("btnOK");
            // The name is built from the codes; CD /d %~dp0 moves to the script's own folder so
            // .\ExAntSet.exe resolves beside it, and PUSHD/POPD restore the caller's folder.
            CollectionAssert.AreEqual(new[] { "ECHO OFF", "PUSHD .", "CD /d %~dp0", ".\\ExAntSet.exe /u:U2 /l:L2", "POPD" },
                File.ReadAllLines(Path.Combine(Folder, "U_U2_L_L2.bat")));

            // With only the lower list, the name and the options leave the upper antenna out.
            Open(LowerOnly);
            Choose(0, 1, "chkScript");
            ClickReadingBox("btnOK");
            // Index 3 is the command line; the double space is where the upper option would sit.
            Assert.AreEqual(".\\ExAntSet.exe  /l:L1", File.ReadAllLines(Path.Combine(Folder, "L_L1.bat"))[3]);
        }

        [Test]
        public void Cancel_ClosesWithoutRunningAnything ()
        {
            Open(BothLists);
            Choose(1, 1, "chkApply", "chkReg", "chkScript");
            Find<Button>("btnCancel").PerformClick();
            Assert.IsTrue(form.IsDisposed);
            Assert.IsFalse(File.Exists(SettingFile));
            Assert.IsEmpty(Directory.GetFiles(Folder, "*.bat"));
            Assert.IsFalse(Directory.Exists(LorvolinFolder));
        }

        [Test]
        public void Apply_ShowsTheUtilityOutputWhenItFails ()
        {
            Open(BothLists);
            Choose(1, 2, "chkApply");
            // Changing unit.txt after the lists were filled makes the stub reject /u:U1 and exit
            // 1, and its printed line, newline included, must come back through the box.
            File.WriteAllText(UnitFile, LowerOnly);
            Assert.AreEqual("Error: Unknown option: /u:U1" + Environment.NewLine, ClickReadingBox("btnOK"));
            Assert.IsFalse(File.Exists(SettingFile));
        }

        [Test]
        public void Ok_RefusesWhatHasNoActionOrNoValidSetting ()
        {
            // No action checked is refused first, even with valid choices.
            AssertRefused(BothLists, 1, 1, null, "Please check at least one check box!");
            // Index 0 is the placeholder and counts as no valid value.
            AssertRefused(BothLists, 0, 1, "chkApply", "Upper Antenna is not set to a valid value!");
            AssertRefused(BothLists, 1, 0, "chkApply", "Lower Antenna is not set to a valid value!");
            AssertRefused(LowerOnly, 0, 0, "chkApply", "External Antenna is not set to a valid value!");
        }

        void AssertRefused (string unitLines, int upper, int lower, string box, string message)
        {
            Open(unitLines);
            Choose(upper, lower, box == null ? new string[0] : new[] { box });
            // The leading ": " means the box is expected to have an empty caption.
            Assert.AreEqual(": " + message, ClickReadingBox("btnOK"));
            // A refused OK must leave the form open and the utility unrun.
            Assert.IsFalse(form.IsDisposed, message);
            Assert.IsFalse(File.Exists(SettingFile), message);
        }

        void Open (string unitLines)
        {
            form?.Dispose();
            File.WriteAllText(UnitFile, unitLines);
            form = new frmAntennaSettings();
            // Show rather than ShowDialog, so the test keeps running with live controls.
            form.Show();
        }

        T Find<T> (string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        // Index 0, the placeholder, is already selected, so it is left as it is.
        void Choose (int upper, int lower, params string[] boxes)
        {
            if (upper > 0)
            {
                Find<ComboBox>("cmbUpper").SelectedIndex = upper;
            }
            if (lower > 0)
            {
                Find<ComboBox>("cmbLower").SelectedIndex = lower;
            }
            foreach (string box in boxes)
            {
                Find<CheckBox>(box).Checked = true;
            }
        }

        // Clicks the button and returns "caption: text" of the message box that it shows, closing
        // the box, or null when it shows none. Mono's box keeps its text in msgbox_text.
        string ClickReadingBox (string button)
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, and the modal box runs its own message
            // loop, so ticks still arrive while PerformClick is blocked inside the box.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot because closing a box changes OpenForms during the
                // loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Only a message box carries this field, so the settings form itself is
                    // skipped.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        shown = box.Text + ": " + text.GetValue(box);
                        box.Close();
                    }
                }
            };
            timer.Start();
            Find<Button>(button).PerformClick();
            // Stops the timer once the click returns; if no box ever appeared, shown is still
            // null.
            timer.Dispose();
            return shown;
        }
    }
}
