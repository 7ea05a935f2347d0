/*
 * Checks the built output folder: the executable must embed a bitmap resource and a compiled page,
 * and its config must supply two non-empty settings. The folder comes from test-assembly metadata,
 * read once per class.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Xunit;

namespace GalvaNex.Tests
{
    public class BuildOutputTests
    {
        /// <summary>
        /// Single throws if the "GalvaNexOutput" entry is missing or repeated, so every test fails
        /// at type initialisation.
        /// </summary>
        static readonly string Output = typeof(BuildOutputTests).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "GalvaNexOutput").Value;

        [Fact]
        public void ExeHoldsTheStartupPictureAndTheMainWindowPage()
        {
            // LoadFile requires an absolute path, so a relative output folder is resolved first.
            Assembly exe = Assembly.LoadFile(Path.GetFullPath(Path.Combine(Output, "GalvaNex.exe")));

            // MainWindow's constructor reads this resource into a Bitmap.
            using (Stream picture = exe.GetManifestResourceStream("GalvaNex.pelraria-startup.bmp"))
            {
                Assert.NotNull(picture);
                // The first two bytes of a BMP file are the "BM" signature; ReadByte's int is
                // compared with each char's code.
                Assert.Equal('B', picture.ReadByte());
                Assert.Equal('M', picture.ReadByte());
            }

            // App's StartupUri "MainWindow.xaml" loads the page compiled into GalvaNex.g.resources.
            using (var pages = new ResourceReader(exe.GetManifestResourceStream("GalvaNex.g.resources")))
            {
                Assert.Contains("mainwindow.baml", pages.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key));
            }
        }

        [Fact]
        public void ExeConfigGivesTheSettingsThatTheButtonsSearchFor()
        {
            // ToDictionary throws on a repeated key, and the indexers below throw when a key is
            // absent.
            var settings = XDocument.Load(Path.Combine(Output, "GalvaNex.exe.config"))
                .Root.Element("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));

            Assert.False(string.IsNullOrEmpty(settings["Softwares"]));
            Assert.False(string.IsNullOrEmpty(settings["UsbDrivers"]));
        }
    }
}
