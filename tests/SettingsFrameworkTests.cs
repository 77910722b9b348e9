using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

namespace Win81ToUSB.Tests {
    public class SettingsFrameworkTests {
        public SettingsFrameworkTests() {
            // Each test starts from a store that has not loaded its file yet.
            typeof(SettingsFramework).GetField("loaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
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
            Assert.Equal(Color.FromArgb(255, 10, 20, 30), SettingsFramework.GetColor("color"));

            SettingsFramework.RemoveSettings("int");
            Assert.False(SettingsFramework.Settings.ContainsKey("int"));
        }

        [Fact]
        public void LoadSettingsReadsTheFileOnlyOnce() {
            SettingsFramework.AddInt("count", 1);
            SettingsFramework.SaveSettings();
            SettingsFramework.LoadSettings();
            SettingsFramework.AddInt("count", 2);
            SettingsFramework.LoadSettings();
            Assert.Equal(2, SettingsFramework.GetInt("count"));
        }

        [Fact]
        public void SavedNullStringLoadsBackEmpty() {
            SettingsFramework.Settings["name"] = null;
            SettingsFramework.SaveSettings();
            SettingsFramework.InitializeSettings();
            SettingsFramework.LoadSettings();
            Assert.Equal("", SettingsFramework.Settings["name"]);
        }
    }
}
