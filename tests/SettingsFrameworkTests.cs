using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Win81ToUSB.Tests {
    public class SettingsFrameworkTests {
        public SettingsFrameworkTests() {
            // Each test starts from a store that has not loaded its file yet.
            typeof(SettingsFramework).GetField("loaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            // Each test gets its own file, so no saved state carries over.
            SettingsFramework.SettingsFile = Path.Combine(TestSupport.NewFolder(), "settings.bin");
            SettingsFramework.InitializeSettings();
        }

        [Fact]
        public void TypedSettingsSaveLoadAndRemove() {
            SettingsFramework.AddInt("int", -7);
            SettingsFramework.AddLong("long", 1L << 40);
            SettingsFramework.AddFloat("float", 1.5f);
            SettingsFramework.AddDouble("double", 2.25);
            SettingsFramework.AddString("string", "E:\\");
            SettingsFramework.AddBool("bool", true);
            SettingsFramework.AddColor("color", Color.FromArgb(128, 10, 20, 30));
            SettingsFramework.SaveSettings();

            SettingsFramework.InitializeSettings();
            SettingsFramework.LoadSettings();
            Assert.Equal(-7, SettingsFramework.GetInt("int"));
            Assert.Equal(1L << 40, SettingsFramework.GetLong("long"));
            Assert.Equal(1.5f, SettingsFramework.GetFloat("float"));
            Assert.Equal(2.25, SettingsFramework.GetDouble("double"));
            Assert.Equal("E:\\", SettingsFramework.GetString("string"));
            Assert.True(SettingsFramework.GetBool("bool"));
            // An alpha of 128 comes back as 255, so the colour is kept without its alpha.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30), SettingsFramework.GetColor("color"));

            SettingsFramework.RemoveSettings("int");
            Assert.False(SettingsFramework.Settings.ContainsKey("int"));
        }

        [Fact]
        public void LoadSettingsReadsTheFileOnlyOnce() {
            SettingsFramework.AddInt("count", 1);
            SettingsFramework.SaveSettings();
            SettingsFramework.LoadSettings();
            // The second load skips the file, so the value set after the first load stays.
            SettingsFramework.AddInt("count", 2);
            SettingsFramework.LoadSettings();
            Assert.Equal(2, SettingsFramework.GetInt("count"));
        }

        [Fact]
        public void AFailedLoadLeavesTheFileFreeToSaveAndLoad() {
            // Four bytes that cannot be read back as settings: the load reports this in one
            // message box instead of throwing.
            File.WriteAllBytes(SettingsFramework.SettingsFile, new byte[] { 1, 0, 0, 0 });
            Assert.Equal(1, CloseMessageBoxes(SettingsFramework.LoadSettings));

            // No message box on the next save and load shows that the failed load let go of the
            // file.
            SettingsFramework.AddInt("count", 3);
            Assert.Equal(0, CloseMessageBoxes(() => {
                SettingsFramework.SaveSettings();
                SettingsFramework.InitializeSettings();
                SettingsFramework.LoadSettings();
            }));
            Assert.Equal(3, SettingsFramework.GetInt("count"));
        }

        /// <summary>
        /// Closes each message box that the action shows, and counts them.
        /// </summary>
        static int CloseMessageBoxes(Action action) {
            int closed = 0;
            // A message box blocks the action, but this timer still ticks inside its modal loop
            // and closes it.
            using (Timer closer = new Timer { Interval = 50 }) {
                closer.Tick += (sender, e) => {
                    // The list is copied first, since closing a form changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList()) {
                        box.Close();
                        closed++;
                    }
                };
                closer.Start();
                action();
            }
            return closed;
        }

        [Fact]
        public void SavedNullStringLoadsBackEmpty() {
            // A null value is saved and read back as an empty string.
            SettingsFramework.Settings["name"] = null;
            SettingsFramework.SaveSettings();
            SettingsFramework.InitializeSettings();
            SettingsFramework.LoadSettings();
            Assert.Equal("", SettingsFramework.Settings["name"]);
        }
    }
}
