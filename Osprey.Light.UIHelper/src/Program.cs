/*
 * Performs one of two UI actions chosen by the first argument: loading a bitmap from the temp
 * folder onto the clipboard and deleting the file, or opening a file under a docs folder through
 * the shell. Fewer than two arguments or an unknown command do nothing, and any exception is
 * swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Windows;

namespace Osprey.Light.UIHelper {
    public class Program {        
        /// <summary>
        /// Clipboard access requires a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args) {
            if (args != null && args.Length > 1) {
                string command = args[0];
                switch (command) {
                    case "clipboard":
                        try {
                            string tempPath = Path.GetTempPath();
                            string editorId = args[1];
                            // GetTempPath ends with a separator, so editorId "abc" gives, for
                            // example, C:\Temp\abc.bmp.
                            string filePath = string.Format("{0}{1}.bmp", tempPath, editorId);
                            // Loading from copied bytes keeps the file itself unlocked, so
                            // File.Delete below can succeed.
                            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(filePath))) {
                                Bitmap bitmap = new Bitmap(stream);
                                Clipboard.SetData(System.Windows.DataFormats.Bitmap, bitmap);
                            }
                            // Reached only if the clipboard copy succeeded.
                            File.Delete(filePath);
                        }
                        catch (Exception) {}
                        break;
                    case "document":
                        try {
                            string document = args[1];
                            using (Process p = new Process()) {
                                ProcessStartInfo psi = new ProcessStartInfo();
                                // Shell execute opens the document with its associated
                                // application.
                                psi.UseShellExecute = true;
                                // Resolved from the executable's directory, one level up into
                                // docs.
                                psi.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format(@"..\docs\{0}", document));
                                p.StartInfo = psi;
                                p.Start();
                            }
                        }
                        catch (Exception) { }
                        break;
                }
            }
        }
   }
}
