// Replacement for the portal's web API (a stand-in): the document store (entities, stand-in data, files, sessions), in memory, loaded from and saved to the data folder.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace PortalServer
{
    /// <summary>Small helpers over JsonNode: case-insensitive property access, text values, parsing.</summary>
    public static class J
    {
        public static readonly JsonSerializerOptions Compact = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        public static readonly JsonSerializerOptions Indented = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonDocumentOptions ReadOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static JsonNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            try { return JsonNode.Parse(text, null, ReadOptions); }
            catch (JsonException) { return null; }
        }

        /// <summary>The property's name as stored: exact first, then case-insensitive; null when absent.</summary>
        public static string Name(JsonObject o, string name)
        {
            if (o == null) return null;
            if (o.ContainsKey(name)) return name;
            foreach (var kv in o)
                if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Key;
            return null;
        }

        public static JsonNode Get(JsonObject o, string name)
        {
            var n = Name(o, name);
            return n == null ? null : o[n];
        }

        public static JsonNode Path(JsonObject o, params string[] names)
        {
            JsonNode cur = o;
            foreach (var n in names)
            {
                cur = Get(cur as JsonObject, n);
                if (cur == null) return null;
            }
            return cur;
        }

        public static void Set(JsonObject o, string name, JsonNode value) => o[Name(o, name) ?? name] = value;

        /// <summary>A value as text: strings as they are, numbers and booleans as written, null for null/absent.</summary>
        public static string Str(JsonNode n)
        {
            if (n == null) return null;
            if (n is JsonValue v)
            {
                if (v.TryGetValue<string>(out var s)) return s;
                if (v.GetValueKind() == JsonValueKind.Null) return null;
            }
            return n.ToJsonString(Compact);
        }

        public static string Str(JsonObject o, string name) => Str(Get(o, name));

        public static long Long(JsonNode n)
        {
            var s = Str(n);
            if (s == null) return 0;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l)) return l;
            if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return (long)d;
            return 0;
        }

        public static long Long(JsonObject o, string name) => Long(Get(o, name));

        public static double? Double(JsonNode n)
        {
            var s = Str(n);
            if (s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d;
            return null;
        }

        public static bool Bool(JsonObject o, string name)
        {
            var s = Str(Get(o, name));
            return s != null && (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "1");
        }

        public static string Text(JsonNode n) => n == null ? "null" : n.ToJsonString(Compact);

        /// <summary>True when a stored value matches a query value: numbers, ids and booleans equal, other text contains (case-insensitive).</summary>
        public static bool Matches(JsonNode prop, string want)
        {
            if (prop == null) return string.Equals(want, "null", StringComparison.OrdinalIgnoreCase);
            if (!(prop is JsonValue)) return false;
            var have = Str(prop);
            if (have == null) return string.Equals(want, "null", StringComparison.OrdinalIgnoreCase);
            bool wantNum = decimal.TryParse(want, NumberStyles.Float, CultureInfo.InvariantCulture, out var wd);
            bool haveNum = decimal.TryParse(have, NumberStyles.Float, CultureInfo.InvariantCulture, out var hd);
            if (wantNum && haveNum) return wd == hd;
            if (prop.GetValueKind() == JsonValueKind.Number) return false;
            if (bool.TryParse(want, out var wb) && bool.TryParse(have, out var hb)) return wb == hb;
            if (Guid.TryParse(want, out var wg) && Guid.TryParse(have, out var hg)) return wg == hg;
            return have.IndexOf(want, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary>Who a token belongs to.</summary>
    public sealed class Session
    {
        public string Token;
        public string UserName;
        public string Role;          // patient, provider or nurse
        public long PatientId;
        public long ProviderId;
        public long PracticeId;
        public DateTimeOffset Issued;
        /// <summary>The own id the app uses (chat SenderID): patient id for patients, provider id otherwise.</summary>
        public long Id => PatientId != 0 ? PatientId : ProviderId;
    }

    /// <summary>
    /// The store: REST entities (data folder <c>entities/{Entity}.json</c>), stand-in data sets (<c>stub/{name}.json</c>:
    /// accounts, places, addresses, healthtopics, diagnoses, weather, smscodes …), uploaded files (<c>files/</c>) and static
    /// files (<c>Images/</c>, <c>SymtomList.json</c>). One lock; readers get copies.
    /// </summary>
    public sealed class Store
    {
        static readonly Dictionary<string, string> KeyTable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Problems"] = "ProblemID",
            ["Allergies"] = "AllergyID",
            ["Medications"] = "MedicationID",
            ["PatientFamilyIllnesses"] = "FamilyIllnessID",
            ["ImmunizationPatients"] = "PatientImmunizationID",
            ["PatientObservations"] = "PatientObservationID",
            ["PatientDemographics"] = "PatientDemographicsID",
            ["EventLoggers"] = "appid",
            ["TeleMessengers"] = "messageid",
            ["DocumentsSchemas"] = "DocumentId",
            ["Providers"] = "providerID",
            ["Practices"] = "PracticeID",
            ["PracticeLocations"] = "PracticeLocationId",
            ["Notifications"] = "NotificationID",
            ["PatientSurgicals"] = "SurgicalID",
            ["ScheduleAppointments"] = "AppointmentId",
        };
        static readonly HashSet<string> GuidKeyed = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "EventLoggers", "TeleMessengers", "DocumentsSchemas" };

        readonly object gate = new object();
        readonly string dataDir;
        readonly Dictionary<string, List<JsonObject>> entities = new Dictionary<string, List<JsonObject>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> entityNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, List<JsonObject>> stub = new Dictionary<string, List<JsonObject>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, byte[]> blobs = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, byte[]> statics = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly List<JsonObject> requests = new List<JsonObject>();

        public readonly ConcurrentDictionary<string, Session> Sessions = new ConcurrentDictionary<string, Session>();

        public string DataDir => dataDir;

        public Store(string dataDir)
        {
            this.dataDir = string.IsNullOrEmpty(dataDir) ? null : System.IO.Path.GetFullPath(dataDir);
            if (this.dataDir == null) return;
            Directory.CreateDirectory(this.dataDir);
            LoadFolder(System.IO.Path.Combine(this.dataDir, "entities"), entities, entityNames);
            LoadFolder(System.IO.Path.Combine(this.dataDir, "stub"), stub, null);
        }

        static void LoadFolder(string dir, Dictionary<string, List<JsonObject>> into, Dictionary<string, string> names)
        {
            if (!Directory.Exists(dir)) return;
            foreach (var file in Directory.GetFiles(dir, "*.json"))
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(file);
                var node = J.Parse(File.ReadAllText(file));
                var list = new List<JsonObject>();
                if (node is JsonArray arr) list.AddRange(arr.OfType<JsonObject>().Select(o => (JsonObject)o.DeepClone()));
                else if (node is JsonObject one) list.Add(one);
                else if (node != null) throw new InvalidDataException($"{file}: expected a JSON array of objects");
                into[name] = list;
                if (names != null) names[name] = name;
            }
        }

        // ---------- entities ----------

        public static string KeyOf(string entity) => KeyTable.TryGetValue(entity, out var k) ? k : "ID";

        public static string EntityName(string entity) => KeyTable.Keys.FirstOrDefault(k => k.Equals(entity, StringComparison.OrdinalIgnoreCase)) ?? entity;

        List<JsonObject> Coll(string entity, bool create)
        {
            if (entities.TryGetValue(entity, out var list)) return list;
            if (!create) return null;
            list = new List<JsonObject>();
            entities[entity] = list;
            entityNames[entity] = EntityName(entity);
            return list;
        }

        static bool KeyIs(JsonObject doc, string key, string id)
        {
            var v = J.Str(J.Get(doc, key));
            if (v == null || id == null) return false;
            if (decimal.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var a) && decimal.TryParse(id, NumberStyles.Float, CultureInfo.InvariantCulture, out var b)) return a == b;
            return string.Equals(Norm(v), Norm(id), StringComparison.OrdinalIgnoreCase);
        }

        static string Norm(string id) => Guid.TryParse(id, out var g) ? g.ToString() : id.Trim();

        public List<JsonObject> List(string entity, IEnumerable<KeyValuePair<string, string>> filters = null)
        {
            var f = (filters ?? Enumerable.Empty<KeyValuePair<string, string>>()).Where(kv => !string.IsNullOrEmpty(kv.Value)).ToList();
            lock (gate)
            {
                var list = Coll(entity, false);
                if (list == null) return new List<JsonObject>();
                return list.Where(d => f.All(kv => J.Matches(J.Get(d, kv.Key), kv.Value))).Select(Copy).ToList();
            }
        }

        public List<JsonObject> Where(string entity, Func<JsonObject, bool> pred)
        {
            lock (gate)
            {
                var list = Coll(entity, false);
                return list == null ? new List<JsonObject>() : list.Where(pred).Select(Copy).ToList();
            }
        }

        public JsonObject Get(string entity, string id)
        {
            var key = KeyOf(entity);
            lock (gate)
            {
                var doc = Coll(entity, false)?.FirstOrDefault(d => KeyIs(d, key, id));
                return doc == null ? null : Copy(doc);
            }
        }

        /// <summary>POST: assigns the key when absent (numbers: highest + 1; Guid-keyed entities: a new Guid); an existing key replaces that record.</summary>
        public JsonObject Insert(string entity, JsonObject doc)
        {
            lock (gate)
            {
                var list = Coll(entity, true);
                var key = KeyOf(entity);
                var keyName = J.Name(doc, key) ?? key;
                var val = J.Str(J.Get(doc, keyName));
                if (GuidKeyed.Contains(entity))
                {
                    if (!Guid.TryParse(val, out var g) || g == Guid.Empty) doc[keyName] = Guid.NewGuid().ToString();
                }
                else if (string.IsNullOrEmpty(val) || (decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out var num) && num <= 0))
                {
                    doc[keyName] = NextNumber(list, key);
                }
                if (entity.Equals("TeleMessengers", StringComparison.OrdinalIgnoreCase) && J.Long(doc, "mid") <= 0)
                    J.Set(doc, "mid", NextNumber(list, "mid"));
                var id = J.Str(J.Get(doc, keyName));
                list.RemoveAll(d => KeyIs(d, key, id));
                list.Add(doc);
                SaveEntity(entity);
                return Copy(doc);
            }
        }

        /// <summary>PUT: replaces (or creates) the record with that id; the key property is set to the id.</summary>
        public JsonObject Upsert(string entity, string id, JsonObject doc)
        {
            lock (gate)
            {
                var list = Coll(entity, true);
                var key = KeyOf(entity);
                var keyName = J.Name(doc, key) ?? key;
                doc[keyName] = long.TryParse(id, out var n) && !GuidKeyed.Contains(entity) ? JsonValue.Create(n) : JsonValue.Create(id);
                var old = list.FindIndex(d => KeyIs(d, key, id));
                if (entity.Equals("TeleMessengers", StringComparison.OrdinalIgnoreCase) && J.Long(doc, "mid") <= 0)
                    J.Set(doc, "mid", old >= 0 && J.Long(list[old], "mid") > 0 ? J.Long(list[old], "mid") : NextNumber(list, "mid"));
                if (old >= 0) list[old] = doc; else list.Add(doc);
                SaveEntity(entity);
                return Copy(doc);
            }
        }

        /// <summary>Changes the first record matching <paramref name="pred"/> in place; returns a copy of it, or null.</summary>
        public JsonObject Update(string entity, Func<JsonObject, bool> pred, Action<JsonObject> change)
        {
            lock (gate)
            {
                var doc = Coll(entity, false)?.FirstOrDefault(pred);
                if (doc == null) return null;
                change(doc);
                SaveEntity(entity);
                return Copy(doc);
            }
        }

        public JsonObject Delete(string entity, string id)
        {
            var key = KeyOf(entity);
            lock (gate)
            {
                var list = Coll(entity, false);
                var doc = list?.FirstOrDefault(d => KeyIs(d, key, id));
                if (doc == null) return null;
                list.Remove(doc);
                SaveEntity(entity);
                return doc;
            }
        }

        static long NextNumber(List<JsonObject> list, string key) => list.Select(d => J.Long(d, key)).DefaultIfEmpty(0).Max() + 1;

        static JsonObject Copy(JsonObject o) => (JsonObject)o.DeepClone();

        void SaveEntity(string entity)
        {
            if (dataDir == null) return;
            var name = entityNames.TryGetValue(entity, out var n) ? n : entity;
            WriteJson(System.IO.Path.Combine(dataDir, "entities", name + ".json"), entities[entity]);
        }

        static void WriteJson(string path, List<JsonObject> list)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            var arr = new JsonArray(list.Select(o => (JsonNode)o.DeepClone()).ToArray());
            var tmp = path + ".tmp";
            File.WriteAllText(tmp, arr.ToJsonString(J.Indented));
            File.Move(tmp, path, true);
        }

        // ---------- stand-in data sets (accounts, places, weather …) ----------

        public List<JsonObject> StubList(string name)
        {
            lock (gate) return stub.TryGetValue(name, out var l) ? l.Select(Copy).ToList() : new List<JsonObject>();
        }

        /// <summary>Adds one object or every object of an array; returns how many were added.</summary>
        public int StubAdd(string name, JsonNode objOrArray)
        {
            var items = objOrArray is JsonArray a ? a.OfType<JsonObject>().Select(Copy).ToList()
                      : objOrArray is JsonObject o ? new List<JsonObject> { Copy(o) } : new List<JsonObject>();
            lock (gate)
            {
                if (!stub.TryGetValue(name, out var list)) stub[name] = list = new List<JsonObject>();
                list.AddRange(items);
                SaveStub(name);
            }
            return items.Count;
        }

        public void StubClear(string name)
        {
            lock (gate) { stub.Remove(name); if (dataDir != null) File.Delete(System.IO.Path.Combine(dataDir, "stub", name + ".json")); }
        }

        public JsonObject StubUpdate(string name, Func<JsonObject, bool> pred, Action<JsonObject> change)
        {
            lock (gate)
            {
                if (!stub.TryGetValue(name, out var list)) return null;
                var doc = list.FirstOrDefault(pred);
                if (doc == null) return null;
                change(doc);
                SaveStub(name);
                return Copy(doc);
            }
        }

        void SaveStub(string name)
        {
            if (dataDir != null) WriteJson(System.IO.Path.Combine(dataDir, "stub", name + ".json"), stub[name]);
        }

        // ---------- uploaded files and static files ----------

        public static string SafeName(string s) => new string((s ?? "").Where(c => char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_').ToArray()).TrimStart('.');

        /// <summary>Stores bytes under a key such as <c>documents/{id}</c>; saved as <c>files/{key}</c> in the data folder.</summary>
        public void PutBlob(string key, byte[] data)
        {
            lock (gate)
            {
                blobs[key] = data;
                if (dataDir == null) return;
                var path = System.IO.Path.Combine(dataDir, "files", key);
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
            }
        }

        public byte[] GetBlob(string key)
        {
            lock (gate)
            {
                if (blobs.TryGetValue(key, out var b)) return b;
                if (dataDir == null) return null;
                var path = System.IO.Path.Combine(dataDir, "files", key);
                return File.Exists(path) ? (blobs[key] = File.ReadAllBytes(path)) : null;
            }
        }

        public void PutStatic(string relPath, byte[] data) { lock (gate) statics[relPath.Replace('\\', '/').TrimStart('/')] = data; }

        /// <summary>A static file: one put through the admin call, else the data folder's file.</summary>
        public byte[] ReadStatic(string relPath)
        {
            relPath = relPath.Replace('\\', '/').TrimStart('/');
            lock (gate) if (statics.TryGetValue(relPath, out var b)) return b;
            if (dataDir == null) return null;
            var full = System.IO.Path.GetFullPath(System.IO.Path.Combine(dataDir, relPath));
            if (!full.StartsWith(dataDir, StringComparison.Ordinal) || !File.Exists(full)) return null;
            return File.ReadAllBytes(full);
        }

        // ---------- request log ----------

        public void LogRequest(JsonObject entry)
        {
            lock (gate) { requests.Add(entry); if (requests.Count > 5000) requests.RemoveAt(0); }
        }

        public JsonArray Requests() { lock (gate) return new JsonArray(requests.Select(r => (JsonNode)r.DeepClone()).ToArray()); }

        public void ClearRequests() { lock (gate) requests.Clear(); }

        // ---------- sessions ----------

        public Session NewSession(string user, string role, long patientId, long providerId, long practiceId)
        {
            var s = new Session
            {
                Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant(),
                UserName = user, Role = role, PatientId = patientId, ProviderId = providerId, PracticeId = practiceId,
                Issued = DateTimeOffset.UtcNow,
            };
            Sessions[s.Token] = s;
            return s;
        }

        /// <summary>The caller from <c>Authorization: Bearer</c>, the <c>access_token</c> header or query value; null if none or unknown.</summary>
        public Session Caller(HttpContext ctx)
        {
            if (ctx == null) return null;
            string token = null;
            var auth = ctx.Request.Headers["Authorization"].ToString();
            if (auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) token = auth.Substring(7).Trim();
            if (string.IsNullOrEmpty(token)) token = ctx.Request.Headers["access_token"].ToString();
            if (string.IsNullOrEmpty(token)) token = ctx.Request.Query["access_token"].ToString();
            return !string.IsNullOrEmpty(token) && Sessions.TryGetValue(token, out var s) ? s : null;
        }
    }
}
