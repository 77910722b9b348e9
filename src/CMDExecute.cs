using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Win81ToUSB {
    public class CMDExecute {
        /// <summary>
        /// Raised once the shell has exited, on the thread that called Execute.
        /// </summary>
        public event EventHandler CommandExecuted;

        public void Execute(string command, int timeoutMilliseconds, bool hideWindow, bool closeWhenDone) {
            Execute(new string[] { command }, timeoutMilliseconds, hideWindow, closeWhenDone);
        }

        /// <summary>
        /// Runs the commands in order in one cmd.exe and returns at once. closeWhenDone ends the
        /// shell after the last command (/C) instead of keeping it open (/K); a timeout above 0
        /// ends a shell still running after that many milliseconds.
        /// </summary>
        public void Execute(string[] commands, int timeoutMilliseconds, bool hideWindow, bool closeWhenDone) {
            ProcessStartInfo shell = new ProcessStartInfo("cmd.exe", (closeWhenDone ? "/C \"" : "/K \"") + string.Join(" & ", commands) + "\"");
            shell.UseShellExecute = false;
            shell.CreateNoWindow = hideWindow;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => RunShell(shell, timeoutMilliseconds);
            worker.RunWorkerCompleted += (sender, e) => OnCommandExecuted();
            worker.RunWorkerAsync();
        }

        private static void RunShell(ProcessStartInfo shell, int timeoutMilliseconds) {
            using (Process process = Process.Start(shell)) {
                if (timeoutMilliseconds > 0 && !process.WaitForExit(timeoutMilliseconds)) process.Kill();
                process.WaitForExit();
            }
        }

        private void OnCommandExecuted() {
            if (CommandExecuted != null) CommandExecuted(this, EventArgs.Empty);
        }
    }
}
