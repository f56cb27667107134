/*
 * Runs a WPF window around FileVerifier that loads a script file, verifies it and offers a mail
 * report on failure. The constructor either shows a message and shuts down when the config is
 * missing, or loads the default file and, with autoRun, starts verification right away.
 * VerifyButton_Click sets isProcessing and hands the window to a new ResultWatcher. The public
 * AppendLog, SetProgressMaximum, SetProgressValue and OnVerificationFinished methods update the
 * window during and after a run, and OnVerificationFinished is the only place that clears
 * isProcessing. While isProcessing is true, browsing and verifying are disabled and closing is
 * cancelled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Ui {

    public sealed partial class MainWindow : Window {
        private bool isProcessing;
        /// <summary>
        /// When set, a run starts from the constructor if CanVerify allows it, and a successful run
        /// shuts the application down.
        /// </summary>
        private bool autoRun;
        public MainWindow(Application application, bool autoRun, bool configMissing, string configPath) {
            InitializeComponent();
            this.autoRun = autoRun;
            // The return skips the rest of setup, so no Closing or Closed handlers are attached in
            // this case.
            if (configMissing) {
                System.Windows.MessageBox.Show(configPath + StringTable.Get(1533128658), LocalizedStrings.GetAppTitle());
                application.Shutdown();
                return;
            }
            this.Title += StringTable.Get(1533128613);
            this.reportButton.Visibility = Visibility.Hidden;
            this.verifyButton.Focus();
            try {
                FileVerifier.LoadDefault();
                UpdateControls(true);
            } catch (Exception ex) {
                UpdateControls(false);
                System.Windows.MessageBox.Show(ex.Message, LocalizedStrings.GetErrorCaption());
                this.browseButton.Focus();
            }
            this.Closing += new CancelEventHandler(MainWindow_Closing);
            this.Closed += new EventHandler(MainWindow_Closed);
            if (autoRun && CanVerify()) {
                // The handler is called directly with null arguments, which is fine because it
                // reads neither of them.
                VerifyButton_Click(null, null);
            }
        }

        private bool CanBrowse() {
            return !isProcessing;
        }

        private bool CanVerify() {
            // Verify is offered only when the database version differs from this StringTable
            // entry, so a database that already matches leaves the button disabled.
            return !isProcessing && !string.IsNullOrEmpty(this.filePathTextBox.Text) && FileVerifier.IsReady() && StringTable.Get(1533128457) != FileVerifier.GetDatabaseVersion();
        }

        public void SetResultText(string text) {
            this.resultLabel.Content = text;
        }

        private void LoadScriptFile(string path) {
            try {
                FileVerifier.Load(path);
                this.verifyButton.Focus();
                this.reportButton.Visibility = Visibility.Hidden;
                UpdateControls(true);
            } catch (Exception ex) {
                UpdateControls(false);
                System.Windows.MessageBox.Show(ex.Message, LocalizedStrings.GetErrorCaption());
                this.browseButton.Focus();
            }
        }

        private void UpdateControls(bool loaded) {
            this.filePathTextBox.Text = FileVerifier.GetFilePath();
            this.browseButton.IsEnabled = CanBrowse();
            // When loaded is false, the labels are cleared and Verify is disabled without
            // consulting CanVerify.
            if (loaded) {
                this.verifyButton.IsEnabled = CanVerify();
                this.resultLabel.Content = FileVerifier.GetDatabaseVersion();
                this.progressBar.Value = 0;
                // resultLabel.Content was just set to the version string, so this is a plain
                // string comparison against the same entry CanVerify uses.
                if (StringTable.Get(1533128457).Equals(this.resultLabel.Content)) {
                    this.statusLabel.Content = LocalizedStrings.GetVerifiedText();
                    this.statusLabel.Foreground = Brushes.Green;
                } else {
                    this.statusLabel.Content = string.Format(LocalizedStrings.GetFailureFormat(), StringTable.Get(1533128457));
                    this.statusLabel.Foreground = Brushes.Red;
                }
            } else {
                this.resultLabel.Content = string.Empty;
                this.statusLabel.Content = string.Empty;
                this.verifyButton.IsEnabled = false;
            }
        }
        
        public void OnVerificationFinished(bool succeeded) {
            // isProcessing is cleared before UpdateControls so that Browse and Verify are
            // re-evaluated as idle.
            this.isProcessing = false;
            UpdateControls(true);
            // Progress Bar１００％にする
            this.progressBar.Value = this.progressBar.Maximum;
            if (succeeded) {
                System.Windows.MessageBox.Show(LocalizedStrings.GetCompleteMessage(), LocalizedStrings.GetCompleteCaption());
                if (this.autoRun) {
                    System.Windows.Application.Current.Shutdown();
                }
            } else {
                // On failure the window stays open even in autoRun, and the report button is shown
                // and focused.
                System.Windows.MessageBox.Show(LocalizedStrings.GetFailedMessage(), LocalizedStrings.GetFailedCaption());
                this.reportButton.Visibility = Visibility.Visible;
                this.reportButton.Focus();
            }
        }

        public void AppendLog(string text) {
            this.logTextBox.AppendText(text);
        }

        public void SetProgressMaximum(int maximum) {
            this.progressBar.Maximum = maximum;
        }
        
        public void SetProgressValue(int value) {
            this.progressBar.Value = value;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e) {
            // 処理中の場合
            e.Cancel = isProcessing;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e) {
            // ダイアログのボックスのインスタンスを生成
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = string.Format(StringTable.Get(1533128272), LocalizedStrings.GetFilterName(), LocalizedStrings.GetFilterPattern());
            dialog.FilterIndex = 1;
            dialog.Multiselect = false;

            // ダイアログを表示する
            if (dialog.ShowDialog() == true) {
                // OKボタンがクリックされたとき、選択されたファイル名を表示する
                this.filePathTextBox.Text = dialog.FileName;
                LoadScriptFile(dialog.FileName);
            }
        }
        
        private void VerifyButton_Click(object sender, RoutedEventArgs e) {
            // 処理中
            this.isProcessing = true;
            this.logTextBox.Text = string.Empty;
            // With isProcessing already true, this call disables both Browse and Verify for the
            // duration of the run.
            UpdateControls(true);
            // The watcher is not stored; only the reference it receives to this window ties it to
            // the UI.
            new ResultWatcher(this);
        }

        private void MainWindow_Closed(object sender, EventArgs e) {
        }

        private void ReportButton_Click(object sender, RoutedEventArgs e) {
            try {
                string address = ReportBuilder.GetMailAddress();
                string subject = string.Format(LocalizedStrings.GetMailSubjectFormat(), StringTable.Get(1533128457));
                // The subject and body are percent-escaped before they are inserted into the
                // StringTable format that Process.Start receives.
                subject = System.Uri.EscapeDataString(subject);
                // The body combines the shown database version, the comparison entry and the whole
                // log text.
                string body = string.Format(LocalizedStrings.GetMailBodyFormat(), this.resultLabel.Content, StringTable.Get(1533128457), this.logTextBox.Text);
                body = System.Uri.EscapeDataString(body);
                System.Diagnostics.Process.Start(string.Format(StringTable.Get(1533128303), address, subject, body));
            } catch (Exception ex) {
                // Any failure while building or launching the report is only written to the
                // console, with no dialog shown.
                Console.WriteLine(string.Format(LocalizedStrings.GetConsoleErrorFormat(), ex.Message));
            }
        }
    }
}
