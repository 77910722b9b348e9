using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Win81ToUSB.Tests {
    /// <summary>
    /// Tests change shared state such as PATH and the settings store, so the assembly runs them one
    /// at a time.
    /// </summary>
    static class TestSupport {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Windows Forms posts worker completions to the thread's context, which the tests pump.
        /// </summary>
        public static void UseFormsContext() {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public static frmMain ShowMain() {
            UseFormsContext();
            // A control touched off the UI thread then throws, as on Windows, instead of passing.
            Control.CheckForIllegalCrossThreadCalls = true;
            frmMain form = new frmMain();
            form.Show();
            // Lets the form's load and show handlers run before the test reads it.
            Application.DoEvents();
            return form;
        }

        public static T Field<T>(object owner, string name) {
            // A misspelled name gives a null FieldInfo and then a NullReferenceException.
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args) {
            return owner.GetType().GetMethod(name, Private).Invoke(owner, args);
        }

        public static void SendDeviceChange(Form form, IntPtr lParam) {
            const int WM_DEVICECHANGE = 0x0219;
            Message message = Message.Create(form.Handle, WM_DEVICECHANGE, IntPtr.Zero, lParam);
            // WndProc is protected, so it is reached through reflection.
            Call(form, "WndProc", message);
        }

        public static void PumpUntil(Func<bool> done) {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done()) {
                // A run that never ends fails after 30 seconds instead of hanging.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static string NewFolder() {
            // The "N" format gives 32 hex digits with no hyphens or spaces, so these paths can go
            // unquoted into command lines.
            string folder = Path.Combine(Path.GetTempPath(), "w81tests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void WriteFile(string path, string text) {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public static void SelectOnly(ComboBox box, string item) {
            box.Items.Clear();
            box.Items.Add(item);
            box.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Puts a cmd.exe first on PATH that records each call's arguments, one call a line.
    /// </summary>
    sealed class ShellRecorder : IDisposable {
        readonly string oldPath = Environment.GetEnvironmentVariable("PATH");
        readonly string folder = TestSupport.NewFolder();

        public ShellRecorder(string afterRecording = "") {
            string script = Path.Combine(folder, "cmd.exe");
            // printf keeps backslashes such as in "CD \BOOT" literal, which echo in sh may not.
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$*\" >> \"" + CallsFile + "\"\n" + afterRecording + "\n");
            // Without the execute bit, starting the script as cmd.exe would fail.
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Put first on PATH, it is found before any real cmd.exe.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + oldPath);
        }

        public string CallsFile { get { return Path.Combine(folder, "calls.txt"); } }

        public string[] Calls { get { return File.Exists(CallsFile) ? File.ReadAllLines(CallsFile) : new string[0]; } }

        public void Dispose() {
            // Only PATH is restored; the folder and its calls file stay.
            Environment.SetEnvironmentVariable("PATH", oldPath);
        }
    }
}
