/*
 * Launcher window that shows a startup bitmap embedded in the assembly and starts setup programs
 * found next to the application. Both click handlers work the same way. Each reads a file-name
 * pattern from an app setting and searches the current directory and all its subdirectories for
 * it. It keeps only matches whose path contains a marker folder name, then either starts the last
 * such match or shows a message that tells "found in the wrong folder" apart from "not found".
 */
namespace GalvaNex {
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Markup;
    using Drawing = System.Drawing;
    using Imaging = System.Drawing.Imaging;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;


    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        public MainWindow() {
            InitializeComponent();
            Assembly _assembly = Assembly.GetExecutingAssembly();
            // The embedded bitmap is re-encoded into a memory stream so the GDI bitmap can be
            // disposed before WPF reads the image.
            Drawing.Bitmap _img = new Drawing.Bitmap(_assembly.GetManifestResourceStream("GalvaNex.pelraria-startup.bmp"));
            MemoryStream ms = new MemoryStream();
            _img.Save(ms, Drawing.Imaging.ImageFormat.Bmp);
            _img.Dispose();
            System.Windows.Media.Imaging.BitmapImage bitimg = new System.Windows.Media.Imaging.BitmapImage();
            bitimg.BeginInit();
            // Save leaves the stream position at the end, so without this rewind the image would
            // have no data to read.
            ms.Seek(0, SeekOrigin.Begin);
            bitimg.StreamSource = ms;
            bitimg.EndInit();
            Image.Source = bitimg;
        }

        private void UsbDrivers_OnClick(object sender, RoutedEventArgs e)
        {
            string sUsbFile = ConfigurationManager.AppSettings["UsbDrivers"];
            string UsbdriverPath = string.Empty;
            // A missing "UsbDrivers" setting gives a null pattern, which GetFiles rejects with an
            // ArgumentNullException.
            string[] filepaths = Directory.GetFiles(Directory.GetCurrentDirectory(),sUsbFile, SearchOption.AllDirectories);
            int cnt = 0;
            foreach (var item in filepaths)
            {
                // Contains is case-sensitive, so a folder named "usbdrivers" would not count.
                if (item.Contains("USBDrivers"))
                {
                    cnt++;
                    // If several paths qualify, the last one listed is the one started.
                    UsbdriverPath = item;
                }
            }
            // cnt is 0 but filepaths is non-empty when the file exists only outside a USBDrivers
            // folder.
            if (cnt > 0)
            {
                Process.Start(UsbdriverPath);
            }else if(cnt == 0 && filepaths.Length != 0)
            {
               MessageBox.Show("USB_DRIVE_Setup should be placed under USBDrivers\\Windows Folder, Please move the Ffle to USBDrivers\\Windows folder!");
            }
            else
            {
                MessageBox.Show("Unable to find USB_DRIVE_Setup , Please Verify!");
            }
           
        }

        private void Exit_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Softwares_OnClick(object sender, RoutedEventArgs e)
        {
            string sSoftwareFile = ConfigurationManager.AppSettings["Softwares"];
            string SoftwaresPath = string.Empty;
            string[] files = Directory.GetFiles(Directory.GetCurrentDirectory(), sSoftwareFile, SearchOption.AllDirectories);
            int cnt = 0;
            foreach (var item in files)
            {
                // As with USBDrivers, this test is case-sensitive, and the last qualifying path
                // wins.
                if (item.Contains("Volume"))
                {
                    cnt++;
                    SoftwaresPath = item;
                }
            }
            if (cnt > 0)
            {
                Process.Start(SoftwaresPath);
            }else if(cnt == 0 && files.Length != 0)
            {
               MessageBox.Show("Software should be placed under volume folder, Please move the file to volume folder!");
            }
            else
            {
                MessageBox.Show("Unable to find the Software, Please verify!");
            }
        }
	}
}
