// Stand-in for the Weltebex service's database: users and their locations come from users.json in the
// data folder (read-only), and everything the server learns (linked files and classes, syncs, GL lines
// and classes per realm) is kept in data/state/ as JSON. One lock guards it all.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MelreNex.CyleBex.Shared.Reporting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DormeRa.SyncService.Shared.Quickbooks.Models;

namespace WeltebexServer
{
    public class UserRecord
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public int CompanyId { get; set; }
        public string CompanyName { get; set; }
        public int MaxSyncYearsAllowed { get; set; } = 3;
        public List<LocationRecord> Locations { get; set; } = new List<LocationRecord>();
    }

    public class LocationRecord
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>A linked file: a whole company file, or one class of it (ContainerFileId set).</summary>
    public class FileRecord
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string SyncKey { get; set; }
        public string FilePath { get; set; }
        public int FileType { get; set; }
        public string UserName { get; set; }
        public int LocationId { get; set; }
        public bool Disconnected { get; set; }
        public int? ContainerFileId { get; set; }
        public string ClassListId { get; set; }
        public string ClassName { get; set; }
        public AddressModel Address { get; set; }
        // Learnt from uploads.
        public int FiscalMonth { get; set; } = 1;
        public bool IsCanadian { get; set; }
        public string CompanyName { get; set; }
        public string ReportBasis { get; set; } = "Accrual";
        public DateTimeOffset? LastSyncStart { get; set; }
        public DateTimeOffset? LastSyncedModified { get; set; }
    }

    public class GlRealm
    {
        public Guid? FileHistoryId { get; set; }
        public DateTime? RunStarted { get; set; }
        public DateTime? RunFinished { get; set; }
        public List<JObject> Lines { get; set; } = new List<JObject>();
        public List<JObject> Classes { get; set; } = new List<JObject>();
        public List<JObject> QboRequests { get; set; } = new List<JObject>();
    }

    public class State
    {
        public int NextFileId { get; set; } = 1000;
        public List<FileRecord> Files { get; set; } = new List<FileRecord>();
    }

    public class Store
    {
        public readonly object Lock = new object();
        public readonly string DataFolder;
        public readonly string StateFolder;
        public State State;
        private readonly JsonSerializerSettings _json = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new EnumerationConverter() }
        };

        public Store(string dataFolder)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            StateFolder = Path.Combine(DataFolder, "state");
            Directory.CreateDirectory(StateFolder);
            var statePath = Path.Combine(StateFolder, "files.json");
            State = File.Exists(statePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(statePath), _json) : new State();
        }

        public List<UserRecord> Users =>
            JsonConvert.DeserializeObject<List<UserRecord>>(File.ReadAllText(Path.Combine(DataFolder, "users.json")));

        /// <summary>The user whose name and password match an HTTP Basic Authorization header, else null.</summary>
        public UserRecord CheckBasic(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            var colon = pair.IndexOf(':');
            return colon < 0 ? null : Check(pair.Substring(0, colon), pair.Substring(colon + 1));
        }

        public UserRecord Check(string userName, string password) =>
            Users.FirstOrDefault(x => string.Equals(x.UserName, userName, StringComparison.OrdinalIgnoreCase) && x.Password == password);

        public FileRecord FindFile(int id) => State.Files.FirstOrDefault(x => x.Id == id);

        /// <summary>The file if it is linked to a location or holds linked classes.</summary>
        public bool IsLinked(FileRecord file) =>
            file != null && !file.Disconnected &&
            (file.LocationId != 0 || State.Files.Any(x => x.ContainerFileId == file.Id && !x.Disconnected));

        public List<FileRecord> ClassFiles(int containerId) =>
            State.Files.Where(x => x.ContainerFileId == containerId && !x.Disconnected).ToList();

        public FileRecord NewFile(string userName, Guid guid, string syncKey, string path, FileType fileType)
        {
            var file = new FileRecord
            {
                Id = State.NextFileId++, UserName = userName, Guid = guid, SyncKey = syncKey, FilePath = path, FileType = fileType.Value
            };
            State.Files.Add(file);
            return file;
        }

        public void Save() => WriteJson(Path.Combine(StateFolder, "files.json"), State);

        public GlRealm Realm(string realm)
        {
            var path = RealmPath(realm);
            return File.Exists(path) ? JsonConvert.DeserializeObject<GlRealm>(File.ReadAllText(path)) : new GlRealm();
        }

        public IEnumerable<string> Realms()
        {
            var folder = Path.Combine(StateFolder, "gl");
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json").Select(Path.GetFileNameWithoutExtension) : new string[0];
        }

        public void SaveRealm(string realm, GlRealm data) => WriteJson(RealmPath(realm), data);

        public void DeleteRealm(string realm) => File.Delete(RealmPath(realm));

        private string RealmPath(string realm)
        {
            var safe = new string((realm ?? "").Where(c => char.IsLetterOrDigit(c) || c == '-' || c == '_').ToArray());
            return Path.Combine(StateFolder, "gl", (safe.Length == 0 ? "_" : safe) + ".json");
        }

        private void WriteJson(string path, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(value, _json));
            if (File.Exists(path)) File.Delete(path);
            File.Move(path + ".tmp", path);
        }

        /// <summary>Writes the project's Enumeration types (StateEnum, CountryEnum) as their Value.</summary>
        private class EnumerationConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) =>
                typeof(MelreNex.CyleBex.Shared.Enumeration.Enumeration).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(((MelreNex.CyleBex.Shared.Enumeration.Enumeration)value).Value);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
                reader.TokenType == JsonToken.Null ? null
                    : MelreNex.CyleBex.Shared.Enumeration.Enumeration.GuessFrom(Convert.ToInt32(reader.Value), objectType, true);
        }
    }
}
