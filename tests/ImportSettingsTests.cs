using System;
using System.Collections.Generic;
using System.IO;
using RDOrcus;
using RDOrcus.Libraries;
using Xunit;

// ImportSettings is static and keeps one file, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RDOrcus.Tests
{
    public class ImportSettingsTests
    {
        // A fresh application-data folder, so the real user's settings are never touched.
        static readonly string configDir = Path.Combine(Path.GetTempPath(), "rdorcus-tests-" + Guid.NewGuid());
        static readonly string settingsFile = Path.Combine(configDir, "RDOrcus", "settings.json");

        // .NET on Linux takes the application-data folder from XDG_CONFIG_HOME, if that folder exists;
        // the settings folder inside it is made too, for the tests that write the file by hand.
        static ImportSettingsTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFile)!);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configDir);
        }

        // Each test starts without a settings file.
        public ImportSettingsTests()
        {
            ImportSettings.DeleteSettingFile();
        }

        [Fact]
        public void FreshFileGivesAndWritesDefaults()
        {
            Assert.Equal("DCIM", ImportSettings.source_path);
            Assert.True(ImportSettings.is_copy);
            Assert.False(ImportSettings.is_overwrite);
            Assert.Equal(14, ImportSettings.font_size);
            Assert.Equal(800, ImportSettings.window_width);
            Assert.True(File.Exists(settingsFile));
        }

        [Fact]
        public void ChangedOptionsReadBackAndOthersStay()
        {
            ImportSettings.is_copy = false;
            ImportSettings.window_width = 1024.5;
            ImportSettings.UpdateData(new KeyValuePair<string, string>("dest_path", "/tmp/photos"));

            Assert.False(ImportSettings.is_copy);
            Assert.Equal(1024.5, ImportSettings.window_width);
            Assert.Equal("/tmp/photos", ImportSettings.dest_path);
            Assert.Equal("DCIM", ImportSettings.source_path);
        }

        [Fact]
        public void ResetBringsDefaultsBack()
        {
            ImportSettings.source_path = "PHOTOS";

            Assert.True(ImportSettings.DeleteSettingFile());
            Assert.False(File.Exists(settingsFile));
            Assert.Equal("DCIM", ImportSettings.source_path);
        }

        [Fact]
        public void OlderFileGetsMissingOptionSaved()
        {
            File.WriteAllText(settingsFile, "{\"source_path\": \"PHOTOS\"}");

            Assert.True(ImportSettings.open_after);
            var data = ImportSettings.JsonDeserialize()!;
            Assert.Equal("true", data["open_after"]);
            Assert.Equal("PHOTOS", data["source_path"]);
        }

        [Fact]
        public void EmptyFileIsLeftEmptyAndReadsAsEmptyText()
        {
            File.WriteAllText(settingsFile, "");

            ImportSettings.UpdateData(new KeyValuePair<string, string>("dest_path", "/tmp/photos"));

            Assert.Equal("", File.ReadAllText(settingsFile));
            Assert.Equal("", ImportSettings.source_path);
        }

        [Fact]
        public void DiskDeviceClassIsBoundToDiskGuid()
        {
            DeviceClass deviceClass = new DiskDeviceClass();

            Assert.Equal(new Guid("53f56307-b6bf-11d0-94f2-00a0c91efb8b"), deviceClass.ClassGuid);
        }
    }
}
