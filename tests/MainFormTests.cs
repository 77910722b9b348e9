using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Win81ToUSB.Tests.TestSupport;

namespace Win81ToUSB.Tests {
    public class MainFormTests {
        const string dvdPrompt = "Windows Source DVD (Insert or mount DVD)";
        const string isoPrompt = "Windows Source ISO (Browse and select an ISO file)";

        [Fact]
        public void StartOpensInDvdModeWithTheDriveListsLoaded() {
            using (frmMain form = ShowMain()) {
                Assert.True(Field<RadioButton>(form, "radDVD").Checked);
                Assert.False(Field<Button>(form, "btnBrowse").Enabled);
                Assert.Empty(Field<ComboBox>(form, "cbDVD").Items);
                Assert.Empty(Field<ComboBox>(form, "cbUSB").Items);
                Assert.Equal(dvdPrompt, Field<GroupBox>(form, "grpWinSource").Text);
                Assert.NotNull(form.Icon);
            }
        }

        [Fact]
        public void SourceSwitchesBetweenIsoAndDvd() {
            string iso = Path.Combine(NewFolder(), "win.iso");
            // 1536 bytes is 1.5 × 1024, shown as "1.5 KB".
            File.WriteAllBytes(iso, new byte[1536]);
            using (frmMain form = ShowMain()) {
                GroupBox source = Field<GroupBox>(form, "grpWinSource");
                TextBox path = Field<TextBox>(form, "txtISOdir");
                Field<RadioButton>(form, "radISO").Checked = true;
                Assert.True(Field<Button>(form, "btnBrowse").Enabled);
                Assert.False(Field<ComboBox>(form, "cbDVD").Enabled);
                Assert.Equal(isoPrompt, source.Text);

                path.Text = iso;
                Assert.Equal("ISO (1.5 KB)", source.Text);
                // A path to no file leaves the last title in place.
                path.Text = iso + ".missing";
                Assert.Equal("ISO (1.5 KB)", source.Text);
                // A blank path brings the prompt back.
                path.Text = " ";
                Assert.Equal(isoPrompt, source.Text);

                Field<RadioButton>(form, "radDVD").Checked = true;
                Assert.False(Field<Button>(form, "btnBrowse").Enabled);
                Assert.True(Field<ComboBox>(form, "cbDVD").Enabled);
                Assert.Equal(dvdPrompt, source.Text);
            }
        }

        [Fact]
        public void BrowsedFileFillsThePathAndTitle() {
            string iso = Path.Combine(NewFolder(), "chosen.iso");
            File.WriteAllBytes(iso, new byte[2048]);
            using (frmMain form = ShowMain()) {
                Field<RadioButton>(form, "radISO").Checked = true;
                // The dialog is modal: the test goes on from the file it would hand back.
                form.GetType().GetField("fileName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, iso);
                Call(form, "ForceTextBoxUpdateTxtIsoDir");
                Assert.Equal(iso, Field<TextBox>(form, "txtISOdir").Text);
                Assert.Equal("ISO (2 KB)", Field<GroupBox>(form, "grpWinSource").Text);
            }
        }

        [Fact]
        public void RefreshAndDeviceChangeRebuildTheDriveLists() {
            using (frmMain form = ShowMain()) {
                ComboBox dvd = Field<ComboBox>(form, "cbDVD");
                ComboBox usb = Field<ComboBox>(form, "cbUSB");
                // Stale entries show whether each step clears and rebuilds the lists.
                Action stale = () => { dvd.Items.Add("Q:\\"); usb.Items.Add("R:\\"); };

                stale();
                Field<Button>(form, "btnRefresh").PerformClick();
                Assert.Equal(0, dvd.Items.Count + usb.Items.Count);

                stale();
                // With lParam zero the lists stay as they are; with a nonzero lParam they are
                // rebuilt.
                SendDeviceChange(form, IntPtr.Zero);
                Assert.Equal(2, dvd.Items.Count + usb.Items.Count);
                SendDeviceChange(form, new IntPtr(1));
                Assert.Equal(0, dvd.Items.Count + usb.Items.Count);
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndClosesOnOkAndEscape() {
            UseFormsContext();
            frmAbout about = new frmAbout();
            about.Show();
            string version = typeof(frmAbout).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Equal("Korduene - Win8.1ToUSB v" + version, Field<Label>(about, "lblName").Text);
            // Button1 is the OK button; closing a form shown with Show also disposes it.
            Field<Button>(about, "Button1").PerformClick();
            Assert.True(about.IsDisposed);

            about = new frmAbout();
            about.Show();
            about.Form_KeyDown(about, new KeyEventArgs(Keys.Escape));
            Assert.True(about.IsDisposed);
        }

        [Fact]
        public void ConvertSizeSwitchesUnitAt1024() {
            Assert.Equal("1023 B", FileSizeConverter.ConvertSize(1023));
            Assert.Equal("1 KB", FileSizeConverter.ConvertSize(1024));
            Assert.Equal("1 MB", FileSizeConverter.ConvertSize(1L << 20));
            // 9L << 29 is 4,831,838,208 bytes, which is 4.5 × 1024³.
            Assert.Equal("4.5 GB", FileSizeConverter.ConvertSize(9L << 29));
            Assert.Equal("1 TB", FileSizeConverter.ConvertSize(1L << 40));
            // TB is the largest unit, so 1 << 50 gives 1024 TB.
            Assert.Equal("1024 TB", FileSizeConverter.ConvertSize(1L << 50));
        }
    }
}
