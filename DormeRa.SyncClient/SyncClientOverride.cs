/*
 * Stores a per-user override of SyncFullGL as JSON in a fixed file under the application data
 * folder. GetSettingsOverride reads the file, UpdateSyncClientSettings copies the value onto a
 * settings object, and UpdateSettingsOverride rewrites the file, seeding it from the given
 * settings only when no file exists yet.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DormeRa.SyncClient
{
    public class SyncClientOverride
    {
        public SyncClientOverride()
        {
            // Json.NET deserializes through this constructor, so a file that lacks SyncFullGL
            // still yields true.
            SyncFullGL = true;
        }

        public SyncClientOverride(SyncClientSettings current)
        {
            SyncFullGL = current.SyncFullGL;
        }

        public bool SyncFullGL { get; set; }

        public void UpdateSyncClientSettings(SyncClientSettings currentSettings)
        {
            currentSettings.SyncFullGL = SyncFullGL;
        }

        public static SyncClientOverride GetSettingsOverride()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "settingsOverride.txt");
            // With no file there is no override, and null is returned.
            if (!File.Exists(path)) return null;
            using (var reader = new StreamReader(path))
            {
                return JsonConvert.DeserializeObject<SyncClientOverride>(reader.ReadToEnd());
            }
        }

        public static void UpdateSettingsOverride(SyncClientSettings instance)
        {
            if (instance == null) return;

            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "settingsOverride.txt");
            // An existing file's contents are read and written back unchanged. The instance only
            // seeds a new file: for example, SyncFullGL false is written as {"SyncFullGL":false}.
            SyncClientOverride currentSettings = File.Exists(path) ? GetSettingsOverride() : new SyncClientOverride(instance);
            // The old file is removed first, so OpenOrCreate writes into an empty file with no
            // leftover bytes.
            File.Delete(path);

            using (var fileStream = new FileStream(path, FileMode.OpenOrCreate))
            {
                using (TextWriter writer = new StreamWriter(fileStream))
                {
                    var contents = JsonConvert.SerializeObject(currentSettings);
                    if (!string.IsNullOrEmpty(contents))
                        writer.WriteLine(contents);
                }
            }
        }
    }
}
