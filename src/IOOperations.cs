using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Win81ToUSB {
    public class IOOperations {
        const int chunkSize = 1024 * 1024;

        /// <summary>
        /// Its Maximum is set to the number of files before copying starts.
        /// </summary>
        public ProgressBar OverallProgressBar { get; set; }

        /// <summary>
        /// These three are raised from the copying thread.
        /// </summary>
        public event EventHandler<string> currentFile;
        public event ProgressChangedEventHandler ProgressChanged;
        public event EventHandler<int> ProgressOverAll;

        /// <summary>
        /// Raised once the copy ends, on the thread that called DirectoryCopyEx. Its Error is what
        /// stopped the copy, or null once all is copied.
        /// </summary>
        public event AsyncCompletedEventHandler Completed;

        /// <summary>
        /// Copies every folder and file under source to the same place under destination on a
        /// background thread, and returns at once.
        /// </summary>
        public void DirectoryCopyEx(string source, string destination) {
            string[] files = Directory.GetFiles(source, "*", SearchOption.AllDirectories);
            OverallProgressBar.Maximum = files.Length;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => CopyAll(source, destination, files);
            worker.RunWorkerCompleted += (sender, e) => OnCompleted(e);
            worker.RunWorkerAsync();
        }

        private void CopyAll(string source, string destination, string[] files) {
            foreach (string dir in Directory.GetDirectories(source, "*", SearchOption.AllDirectories)) {
                Directory.CreateDirectory(TargetPath(dir, source, destination));
            }
            foreach (string file in files) {
                if (currentFile != null) currentFile(this, file);
                CopyFile(file, TargetPath(file, source, destination));
                if (ProgressOverAll != null) ProgressOverAll(this, 1);
            }
        }

        private static string TargetPath(string path, string source, string destination) {
            return Path.Combine(destination, path.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar));
        }

        private void CopyFile(string from, string to) {
            byte[] buffer = new byte[chunkSize];
            using (FileStream input = File.OpenRead(from))
            using (FileStream output = File.Create(to)) {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
                    output.Write(buffer, 0, read);
                    OnProgressChanged((int)(input.Position * 100 / input.Length));
                }
            }
        }

        private void OnProgressChanged(int percent) {
            if (ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs(percent, null));
        }

        private void OnCompleted(AsyncCompletedEventArgs e) {
            if (Completed != null) Completed(this, e);
        }
    }
}
