/*
 * Shows the service agreement in a draggable window: on load it reads a text file from the
 * Resources folder beside the executable and appends its text to the rich text box. The close
 * button shuts the window.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace CYSAVEX.Client
{
    /// <summary>
    /// ServiceAgreement_Window.xaml 的交互逻辑
    /// </summary>
    public partial class ServiceAgreement_Window : Window
    {
        public ServiceAgreement_Window()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.agreement_richtextbox.AppendText(ReadServiceAgreementFile());
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left button is not pressed, such as on a right-click, so
            // the empty catch ignores that.
            try { this.DragMove(); }
            catch { }
        }
        private void close_btn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private string ReadServiceAgreementFile()
        {
            try
            {
                // Removing "\bin\Debug" makes a debug build read the project's own Resources
                // folder, so C:\app\bin\Debug becomes C:\app\Resources\ServiceAgreement.txt.
                var path = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).Replace("\\bin\\Debug", "") + "\\Resources\\ServiceAgreement.txt";
                if (!File.Exists(path)) return string.Empty;
                var ServiceAgreement = new System.Text.StringBuilder();
                int i = 0;
                var lines = File.ReadAllLines(path, System.Text.Encoding.Default);
                foreach (var line in lines)
                {
                    // A newline goes before each line except the first, so three lines give two
                    // newlines and no trailing one.
                    if (i++ > 0) ServiceAgreement.Append(Environment.NewLine);
                    ServiceAgreement.Append(line);
                }
                return ServiceAgreement.ToString();
            }
            catch (Exception ex) { return "读取服务条款内容异常，" + ex.Message; }
        }
    }
}
