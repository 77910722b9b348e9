using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Win81ToUSB.Tests.TestSupport;

namespace Win81ToUSB.Tests {
    public class CopyJobTests {
        static string MakeIso(string tree) {
            string iso = Path.Combine(NewFolder(), "win.iso");
            // The paths go in unquoted, so they must hold no spaces, which NewFolder names meet.
            Process make = Process.Start(new ProcessStartInfo("genisoimage", "-quiet -udf -o " + iso + " " + tree) { UseShellExecute = false });
            make.WaitForExit();
            Assert.Equal(0, make.ExitCode);
            return iso;
        }

        static void ClickStart(frmMain form) {
            Field<Button>(form, "btnStart").PerformClick();
        }

        static string Log(frmMain form) {
            return Field<RichTextBox>(form, "rtbLog").Text;
        }

        static int Count(string text, string part) {
            // A split gives one more part than there are matches: "Done. x Done." split on "Done."
            // gives three parts, so 2.
            return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
        }

        /// <summary>
        /// The first click takes the button from "Cancel" back to "Start", the second starts a run;
        /// then waits until the run has logged its end once more.
        /// </summary>
        static void RunAgain(frmMain form, string end) {
            int ends = Count(Log(form), end);
            ClickStart(form);
            ClickStart(form);
            // The log keeps earlier runs, so only a rise in the count shows that this run has
            // ended.
            PumpUntil(() => Count(Log(form), end) > ends);
        }

        /// <summary>
        /// Puts a folder where the copy must write the file, and gives the error that this causes.
        /// </summary>
        static string BlockFile(string path) {
            File.Delete(path);
            Directory.CreateDirectory(path);
            // The message comes from the same failing call, so the run's log can be matched
            // whatever text the platform gives.
            return Record.Exception(() => File.Create(path)).Message;
        }

        [Fact]
        public void IsoJobFormatsWritesTheBootSectorAndCopiesTheImage() {
            string tree = NewFolder();
            WriteFile(Path.Combine(tree, "boot", "bcd"), "bcd data");
            WriteFile(Path.Combine(tree, "boot", "fonts", "font.ttf"), "font data");
            WriteFile(Path.Combine(tree, "setup.exe"), "setup data");
            string iso = MakeIso(tree);
            // The trailing slash lets the folder stand as a drive root, which the command lines
            // below append as it is.
            string usb = NewFolder() + "/";
            string bootTemp = Path.Combine(Path.GetTempPath(), "Win81ToUSB_tmpBootSect");
            using (ShellRecorder shell = new ShellRecorder())
            using (frmMain form = ShowMain()) {
                Field<RadioButton>(form, "radISO").Checked = true;
                Field<TextBox>(form, "txtISOdir").Text = iso;
                SelectOnly(Field<ComboBox>(form, "cbUSB"), usb);
                // The label must lose its space, & and |, as the format call below expects: "my
                // usb&del|x" gives /v:myusbdelx.
                Field<TextBox>(form, "txtUSBName").Text = "my usb&del|x";
                ClickStart(form);
                Assert.Equal("Cancel", Field<Button>(form, "btnStart").Text);
                // A device change during the run leaves the chosen drives as they are.
                SendDeviceChange(form, new IntPtr(1));
                Assert.Equal(usb, Field<ComboBox>(form, "cbUSB").SelectedItem);
                PumpUntil(() => Log(form).Contains("Done."));

                Assert.Equal(new[] {
                    "/C format " + usb + " /q /FS:FAT32 /y /v:myusbdelx",
                    "/C CD /D " + bootTemp + " & CD BOOT & BOOTSECT.EXE /NT60 " + usb
                }, shell.Calls);
                Assert.Equal("bcd data", File.ReadAllText(Path.Combine(bootTemp, "boot", "bcd")));
                Assert.Equal("bcd data", File.ReadAllText(Path.Combine(usb, "boot", "bcd")));
                Assert.Equal("font data", File.ReadAllText(Path.Combine(usb, "boot", "fonts", "font.ttf")));
                Assert.Equal("setup data", File.ReadAllText(Path.Combine(usb, "setup.exe")));
                string log = Log(form);
                Assert.Contains("Formatting USB Drive...", log);
                Assert.Contains("Copying: \\setup.exe", log);
                Assert.Contains("Copying: \\boot\\fonts\\font.ttf", log);
                Assert.Contains("of 3 )", Field<GroupBox>(form, "grpLog").Text);
                Assert.True(Field<GroupBox>(form, "grpWinSource").Enabled);

                File.Delete(Path.Combine(usb, "setup.exe"));
                RunAgain(form, "Done.");
                Assert.Equal("setup data", File.ReadAllText(Path.Combine(usb, "setup.exe")));

                // With a folder where the file should go, the run logs the error instead of
                // "Done.", so the count stays at two.
                string error = BlockFile(Path.Combine(usb, "setup.exe"));
                RunAgain(form, error);
                Assert.Equal(2, Count(Log(form), "Done."));
            }
        }

        [Fact]
        public void DvdJobFormatsWritesTheBootSectorAndCopiesTheDisc() {
            string dvd = NewFolder() + "/";
            WriteFile(Path.Combine(dvd, "boot", "bootsect.exe"), "bootsect");
            // 3 << 20 is 3,145,728 bytes, checked by length at the target.
            WriteFile(Path.Combine(dvd, "sources", "install.wim"), new string('w', 3 << 20));
            WriteFile(Path.Combine(dvd, "setup.exe"), "setup");
            string usb = NewFolder() + "/";
            using (ShellRecorder shell = new ShellRecorder())
            using (frmMain form = ShowMain()) {
                SelectOnly(Field<ComboBox>(form, "cbDVD"), dvd);
                SelectOnly(Field<ComboBox>(form, "cbUSB"), usb);
                ClickStart(form);
                PumpUntil(() => Log(form).Contains("Done."));

                Assert.Equal("UNNAMED", Field<TextBox>(form, "txtUSBName").Text);
                // For a disc, the drive root is run first and then BOOTSECT.EXE from the disc's
                // own \BOOT folder.
                Assert.Equal(new[] {
                    "/C format " + usb + " /q /FS:FAT32 /y /v:UNNAMED",
                    "/C " + dvd + " & CD \\BOOT & BOOTSECT.EXE /NT60 " + usb
                }, shell.Calls);
                Assert.Equal("bootsect", File.ReadAllText(Path.Combine(usb, "boot", "bootsect.exe")));
                Assert.Equal(3 << 20, new FileInfo(Path.Combine(usb, "sources", "install.wim")).Length);
                Assert.Equal("setup", File.ReadAllText(Path.Combine(usb, "setup.exe")));
                string log = Log(form);
                // Formatting must be logged before the boot sector is copied.
                Assert.Contains("Formatting USB Drive...\nCopying boot sector...\n", log);
                // The DVD job logs the full source path, unlike the ISO job, which logs paths
                // under the image root.
                Assert.Contains("Copying: " + Path.Combine(dvd, "sources", "install.wim"), log);
                Assert.Contains("3 of 3 )", Field<GroupBox>(form, "grpLog").Text);
                Assert.Equal(3, Field<ProgressBar>(form, "prgAll").Value);
                Assert.Equal(100, Field<ProgressBar>(form, "prgCurrent").Value);

                File.Delete(Path.Combine(usb, "setup.exe"));
                RunAgain(form, "Done.");
                Assert.Equal("setup", File.ReadAllText(Path.Combine(usb, "setup.exe")));
                // The file counter starts again on each run rather than adding up to 6.
                Assert.Contains("3 of 3 )", Field<GroupBox>(form, "grpLog").Text);

                string error = BlockFile(Path.Combine(usb, "setup.exe"));
                RunAgain(form, error);
                Assert.Equal(2, Count(Log(form), "Done."));
            }
        }

        [Fact]
        public void StartWithoutASourceOrDriveOnlyEnablesTheControls() {
            string usb = NewFolder() + "/";
            using (ShellRecorder shell = new ShellRecorder())
            using (frmMain form = ShowMain()) {
                GroupBox source = Field<GroupBox>(form, "grpWinSource");
                Button start = Field<Button>(form, "btnStart");
                Action expectOnlyEnabled = () => {
                    // Disabling first makes re-enabling the only visible effect of the click.
                    source.Enabled = false;
                    ClickStart(form);
                    Assert.True(source.Enabled);
                    Assert.Equal("Start", start.Text);
                };
                expectOnlyEnabled();
                SelectOnly(Field<ComboBox>(form, "cbUSB"), usb);
                expectOnlyEnabled();
                Field<RadioButton>(form, "radISO").Checked = true;
                expectOnlyEnabled();
                Assert.DoesNotContain("Formatting", Log(form));

                Field<TextBox>(form, "txtISOdir").Text = "win.iso";
                // With "Cancel" showing, a click with every input filled still does not start a
                // run.
                start.Text = "Cancel";
                expectOnlyEnabled();
                // Pumping lets any queued run reach the shell before the calls are checked.
                Application.DoEvents();
                Assert.Empty(shell.Calls);
            }
        }

        [Fact]
        public void CMDExecuteRaisesCommandExecutedAfterTheShellOnTheCallingThread() {
            // The script writes "exited" only after a one-second sleep, so finding that line once
            // the event fires shows the event waits for the process to end.
            using (ShellRecorder shell = new ShellRecorder("sleep 1; echo exited >> \"$(dirname \"$0\")/calls.txt\""))
            using (Control owner = new Control()) {
                UseFormsContext();
                List<int> threads = new List<int>();
                CMDExecute cmd = new CMDExecute();
                cmd.Execute(new[] { "E:", "CD \\BOOT", "BOOTSECT.EXE /NT60 F:" }, 0, true, true);
                // Subscribing after Execute still catches the event, because it is raised on this
                // thread, and that only happens while the test pumps.
                cmd.CommandExecuted += (sender, e) => threads.Add(Thread.CurrentThread.ManagedThreadId);
                PumpUntil(() => threads.Count > 0);
                Application.DoEvents();

                Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, threads);
                // The three commands are joined with " & " after /C into one shell call.
                Assert.Equal(new[] { "/C E: & CD \\BOOT & BOOTSECT.EXE /NT60 F:", "exited" }, shell.Calls);
            }
        }

        [Fact]
        public void IOOperationsCopiesTheTreeAndReportsEachFile() {
            string source = NewFolder();
            WriteFile(Path.Combine(source, "a", "b", "deep.txt"), "deep");
            // (1 << 20) + 1 is 1,048,577 bytes, one byte past 1 MiB.
            WriteFile(Path.Combine(source, "big.bin"), new string('x', (1 << 20) + 1));
            // The empty folder is recreated but counts for no file.
            Directory.CreateDirectory(Path.Combine(source, "empty"));
            string destination = NewFolder();
            using (Control owner = new Control()) {
                UseFormsContext();
                ProgressBar overall = new ProgressBar();
                IOOperations copy = new IOOperations { OverallProgressBar = overall };
                List<string> files = new List<string>();
                List<int> maximums = new List<int>();
                List<int> percents = new List<int>();
                List<int> completedOn = new List<int>();
                int finished = 0;
                // The overall maximum already reads 2 at the first file, so the files are counted
                // before any copy starts.
                copy.currentFile += (sender, file) => { files.Add(file); maximums.Add(overall.Maximum); };
                copy.ProgressChanged += (sender, e) => percents.Add(e.ProgressPercentage);
                copy.ProgressOverAll += (sender, count) => finished += count;
                copy.Completed += (sender, e) => completedOn.Add(Thread.CurrentThread.ManagedThreadId);
                copy.DirectoryCopyEx(source, destination);
                PumpUntil(() => completedOn.Count > 0);
                Application.DoEvents();

                Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, completedOn);
                Assert.Equal(2, files.Count);
                Assert.Equal(new[] { 2, 2 }, maximums);
                Assert.Equal(2, finished);
                // Sorted, the reports are 99, 100 and 100: each file ends at 100, and one report
                // falls short of it.
                Assert.Equal(new[] { 99, 100, 100 }, percents.OrderBy(percent => percent));
                Assert.Equal("deep", File.ReadAllText(Path.Combine(destination, "a", "b", "deep.txt")));
                Assert.Equal((1 << 20) + 1, new FileInfo(Path.Combine(destination, "big.bin")).Length);
                Assert.True(Directory.Exists(Path.Combine(destination, "empty")));
            }
        }
    }
}
