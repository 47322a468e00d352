// Replacement for the portal's web API (a stand-in): the /api endpoints — login, registration and password calls, the generic REST store and the app's specific actions, answered from what is stored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Net.Http.Headers;

namespace PortalServer
{
    public static class Api
    {
        static readonly (string List, string Entity)[] HealthLists =
        {
            ("Problem", "Problems"), ("Allergy", "Allergies"), ("Medication", "Medications"),
            ("ImmunizationPatient", "ImmunizationPatients"), ("PatientFamilyIllness", "PatientFamilyIllnesses"),
            ("PatientSurgical", "PatientSurgicals"), ("PatientInsurance", "PatientInsurances"), ("DocumentsSchema", "DocumentsSchemas"),
        };

        public static void Map(WebApplication app, Store store)
        {
            var hub = app.Services.GetRequiredService<HubState>();

            // ----- accounts -----
            app.MapPost("/api/token", ctx => Token(ctx, store, false));
            app.MapPost("/api/token/provider", ctx => Token(ctx, store, true));
            app.MapPost("/api/register", ctx => Register(ctx, store));
            app.MapPost("/api/ForgotPassword", ctx => ForgotPassword(ctx, store));
            app.MapPost("/api/voip/UserVerfication", ctx => UserVerification(ctx, store));
            app.MapPost("/api/ChangePassword", ctx => ChangePassword(ctx, store));

            // ----- patient record -----
            app.MapGet("/api/PatientDemographics/GetPatientDemographic", ctx =>
            {
                var doc = store.Get("PatientDemographics", Q(ctx, "id") ?? Q(ctx, "PatientDemographicsID") ?? "");
                if (doc == null) return NotFound(ctx, "No patient with this id");
                foreach (var f in new[] { "FirstName", "LastName", "Gender" })
                    if (J.Str(doc, f) == null) J.Set(doc, f, "");
                return Json(ctx, doc);
            });
            app.MapPost("/api/PatientDemographics/UpdatePatientProfile", ctx => UpdatePatientProfile(ctx, store));
            app.MapGet("/api/PatientDemographics/GetProfileImage", ctx => Blob(ctx, store, "patients/" + Store.SafeName(Q(ctx, "PatientDemographicsID")) + ".jpg", "image/jpeg"));
            app.MapGet("/images/patient/{id}", ctx => Blob(ctx, store, "patients/" + Store.SafeName(Route(ctx, "id")) + ".jpg", "image/jpeg"));
            app.MapGet("/api/PatientHealth/GetGetPatientHealth", ctx => Json(ctx, DocumentPaths(ctx, store, PatientHealth(store, PatientParam(ctx, store)))));
            app.MapGet("/api/PatientObservations/GetPatientObservation", ctx =>
            {
                var id = PatientParam(ctx, store);
                return Json(ctx, Arr(store.Where("PatientObservations", o => J.Matches(J.Get(o, "PatientDemographicsID"), id))));
            });

            // ----- documents -----
            app.MapPost("/api/UploadData/UploadFile", ctx => UploadDocument(ctx, store));
            app.MapPost("/api/DocumentUploader/DownloadDocument", async ctx =>
            {
                var body = await Body(ctx) as JsonObject;
                var id = J.Str(body, "DocumentId");
                await SendDocument(ctx, store, id);
            });
            app.MapGet("/api/DocumentsSchemas/GetDocument", ctx => SendDocument(ctx, store, Q(ctx, "FolderID") ?? Q(ctx, "DocumentID")));

            // ----- provider side -----
            app.MapGet("/api/View_PatientList/GetView_PatientList_With_Visit", ctx => Json(ctx, PatientList(ctx, store)));
            app.MapGet("/api/View_PatientAlertSchedule/{id}", ctx =>
            {
                var id = Route(ctx, "id");
                Func<JsonObject, bool> mine = o => J.Matches(J.Get(o, "PatientDemographicsID"), id);
                return Json(ctx, Arr(store.Where("PatientAlertSchedules", mine).Concat(store.Where("View_PatientAlertSchedule", mine))));
            });
            app.MapPost("/api/View_FindProvider/FindADoctor", ctx => FindADoctor(ctx, store));
            app.MapGet("/api/View_FindProvider/ProviderCompleteProfile", ctx =>
            {
                var doc = ProviderDoc(store, J.Long(JsonValue.Create(Q(ctx, "ProviderID") ?? "0")));
                return doc == null ? NotFound(ctx, "No provider with this id") : Json(ctx, doc);
            });
            app.MapGet("/api/View_FindProvider/MyCareTeam", ctx => Json(ctx, CareTeam(store, PatientParam(ctx, store))));
            app.MapGet("/api/AppointmentSettingDetails/GetAppointmentSettingDetailid", ctx => Json(ctx, AppointmentSlots(ctx, store)));
            app.MapGet("/api/View_PatientScheduledAppointment", ctx => Json(ctx, ScheduledAppointments(store, PatientParam(ctx, store))));
            app.MapGet("/api/TransationMasters", ctx => Q(ctx, "TranxID") != null ? Transaction(ctx, store) : List(ctx, store, "TransationMasters"));

            // ----- tele-messenger -----
            app.MapGet("/api/View_ChatMember/GetChatRoom", ctx =>
            {
                var practice = Q(ctx, "PracticeID") ?? store.Caller(ctx)?.PracticeId.ToString() ?? "";
                return Json(ctx, Arr(store.Where("View_ChatMember", o => J.Matches(J.Get(o, "PracticeID"), practice))));
            });
            app.MapGet("/api/TeleMessengers/GetTelemassegesByTime", ctx => Json(ctx, MessagesSince(ctx, store)));
            app.MapPost("/api/TeleMessengers/UploadChatExtension", ctx => UploadChatFile(ctx, store));
            app.MapGet("/api/TeleMessengers/ChatDoc", ctx =>
            {
                var ext = Q(ctx, "Extension");
                return Blob(ctx, store, ChatHub.FileKey(Q(ctx, "Fileid"), ext), ContentType(ext));
            });
            app.MapGet("/api/ChatGroupMembers", ctx =>
            {
                var filters = ctx.Request.Query.Where(kv => !string.IsNullOrEmpty(kv.Value)).ToList();
                return Json(ctx, Arr(hub.Members(null).Where(m => filters.All(kv => J.Matches(J.Get(m, kv.Key), kv.Value.ToString())))));
            });

            // ----- generic REST store -----
            app.MapGet("/api/{entity}", ctx => List(ctx, store, Route(ctx, "entity")));
            app.MapGet("/api/{entity}/{id}", ctx =>
            {
                var doc = store.Get(Route(ctx, "entity"), Route(ctx, "id"));
                return doc == null ? NotFound(ctx, $"No {Route(ctx, "entity")} with id {Route(ctx, "id")}") : Json(ctx, doc);
            });
            app.MapPost("/api/{entity}", async ctx =>
            {
                var entity = Route(ctx, "entity");
                var body = await Body(ctx);
                if (body is JsonArray many)
                {
                    var saved = many.OfType<JsonObject>().Select(o => store.Insert(entity, (JsonObject)o.DeepClone())).ToList();
                    await Json(ctx, Arr(saved), 201);
                    return;
                }
                if (!(body is JsonObject doc)) { await Json(ctx, Message("The request body must be a JSON object"), 400); return; }
                // a record a patient sends without the patient's key (e.g. PatientInsurance) is the caller's own
                if (!doc.ContainsKey("PatientDemographicsID") && store.Caller(ctx)?.PatientId is long patient && patient > 0) doc["PatientDemographicsID"] = patient;
                var stored = store.Insert(entity, doc);
                ctx.Response.Headers.Location = $"/api/{entity}/{J.Str(stored, Store.KeyOf(entity))}";
                await Json(ctx, stored, 201);
            });
            app.MapPut("/api/{entity}/{id}", async ctx =>
            {
                if (!(await Body(ctx) is JsonObject doc)) { await Json(ctx, Message("The request body must be a JSON object"), 400); return; }
                store.Upsert(Route(ctx, "entity"), Route(ctx, "id"), doc);
                ctx.Response.StatusCode = 204;
            });
            app.MapDelete("/api/{entity}/{id}", ctx =>
            {
                var doc = store.Delete(Route(ctx, "entity"), Route(ctx, "id"));
                return doc == null ? NotFound(ctx, "Not found") : Json(ctx, doc);
            });

            // ----- static files from the data folder -----
            app.MapGet("/SymtomList.json", ctx =>
            {
                var file = store.ReadStatic("SymtomList.json");
                return file != null ? Bytes(ctx, file, "application/json") : Json(ctx, StandIns.SymptomList(store));
            });
            app.MapGet("/Images/{**file}", ctx =>
            {
                var file = Route(ctx, "file");
                var data = store.ReadStatic("Images/" + file);
                return data == null ? NotFound(ctx, "No such image") : Bytes(ctx, data, ContentType(Path.GetExtension(file)));
            });
        }

        // =============== accounts ===============

        internal static JsonObject FindAccount(Store store, string who)
        {
            if (string.IsNullOrWhiteSpace(who)) return null;
            who = who.Trim();
            return store.StubList("accounts").FirstOrDefault(a => Eq(J.Str(a, "UserName"), who) || Eq(J.Str(a, "Email"), who));
        }

        static bool Eq(string a, string b) => a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

        static async Task Token(HttpContext ctx, Store store, bool provider)
        {
            string user, pwd;
            if (ctx.Request.HasFormContentType)
            {
                var form = await ctx.Request.ReadFormAsync();
                user = form["UsernameOrEmail"].FirstOrDefault() ?? form["username"].FirstOrDefault();
                pwd = form["Password"].FirstOrDefault();
            }
            else
            {
                var b = await Body(ctx) as JsonObject;
                user = J.Str(b, "UsernameOrEmail") ?? J.Str(b, "UserName") ?? J.Str(b, "Email");
                pwd = J.Str(b, "Password");
            }
            var acc = FindAccount(store, user);
            if (acc == null || pwd == null || J.Str(acc, "Password") != pwd) { await TokenFailure(ctx, "Invalid user name or password"); return; }
            var role = (J.Str(acc, "Role") ?? "patient").Trim().ToLowerInvariant();
            if (!provider && role != "patient") { await TokenFailure(ctx, "This account is not a patient account: use the provider login"); return; }
            if (provider && role == "patient") { await TokenFailure(ctx, "This account is not a provider or nurse account"); return; }

            JsonObject response;
            if (!provider)
            {
                var pid = J.Long(acc, "PatientDemographicsID");
                var patient = store.Get("PatientDemographics", pid.ToString());
                if (pid <= 0 || patient == null) { await TokenFailure(ctx, "This account has no patient record"); return; }
                var s = store.NewSession(J.Str(acc, "UserName"), role, pid, 0, J.Long(patient, "PracticeID"));
                response = TokenDetail(s);
            }
            else
            {
                var prid = J.Long(acc, "ProviderID");
                var prov = ProviderDoc(store, prid);
                if (prov == null) { await TokenFailure(ctx, "This account has no provider record"); return; }
                var practiceId = J.Long(prov, "practiceID");
                if (practiceId <= 0) practiceId = J.Long(acc, "PracticeID");
                var s = store.NewSession(J.Str(acc, "UserName"), role, 0, prid, practiceId);
                response = TokenDetail(s);
                response["provider"] = prov;
                response["practiceLocations"] = Arr(Locations(store, practiceId));
            }
            await Json(ctx, new JsonObject { ["successful"] = true, ["errorMessage"] = null, ["response"] = response });
        }

        static Task TokenFailure(HttpContext ctx, string message) =>
            Json(ctx, new JsonObject { ["successful"] = false, ["errorMessage"] = message, ["response"] = null });

        /// <summary>OAuthTokenDetail: <c>id</c>/<c>iD2</c> are the patient id (patients) or the provider id (providers, nurses).</summary>
        static JsonObject TokenDetail(Session s) => new JsonObject
        {
            ["access_token"] = s.Token,
            ["token_type"] = "bearer",
            ["expires_in"] = 86400,
            ["client_id"] = "PortalServer",
            ["userName"] = s.UserName,
            ["id"] = s.Id.ToString(CultureInfo.InvariantCulture),
            ["me"] = null,
            ["iD2"] = s.Id,
            ["issued"] = s.Issued.ToString("o"),
            ["expires"] = s.Issued.AddDays(1).ToString("o"),
            ["role"] = s.Role,
        };

        static async Task Register(HttpContext ctx, Store store)
        {
            var b = await Body(ctx) as JsonObject;
            var email = J.Str(b, "Email")?.Trim();
            var pwd = J.Str(b, "Password");
            var confirm = J.Str(b, "ConfirmPassword");
            var userName = string.IsNullOrWhiteSpace(J.Str(b, "Username")) ? email : J.Str(b, "Username").Trim();
            string error =
                string.IsNullOrEmpty(email) ? "The Email field is required." :
                FindAccount(store, email) != null || FindAccount(store, userName) != null ? "An account with this email already exists." :
                pwd == null || pwd.Length < 6 ? "The Password must be at least 6 characters long." :
                confirm != null && confirm != pwd ? "The password and confirmation password do not match." : null;
            if (error != null) { await Json(ctx, new JsonObject { ["successful"] = false, ["errorMessage"] = error, ["response"] = null }); return; }

            var patient = store.Insert("PatientDemographics", new JsonObject
            {
                ["FirstName"] = "Pending", ["LastName"] = "Pending", ["Gender"] = "U", ["Email"] = email,
                ["RegistrationDate"] = DateTime.UtcNow.ToString("o"), ["PortalUserID"] = userName,
            });
            var id = J.Long(patient, "PatientDemographicsID");
            store.StubAdd("accounts", new JsonObject { ["UserName"] = userName, ["Email"] = email, ["Password"] = pwd, ["Role"] = "patient", ["PatientDemographicsID"] = id });
            await Json(ctx, new JsonObject
            {
                ["successful"] = true, ["errorMessage"] = null,
                ["response"] = new JsonObject { ["UserName"] = userName, ["Email"] = email, ["PatientDemographicsID"] = id },
            });
        }

        /// <summary>The ApiResponse shape: <c>{"ErrorMessage": …, "Successful": …}</c>.</summary>
        static JsonObject ApiResponse(string error) => new JsonObject { ["ErrorMessage"] = error, ["Successful"] = error == null };

        static async Task ForgotPassword(HttpContext ctx, Store store)
        {
            var email = J.Str(await Body(ctx) as JsonObject, "Email")?.Trim();
            if (string.IsNullOrEmpty(email)) { await Json(ctx, ApiResponse("The Email field is required.")); return; }
            var acc = store.StubList("accounts").FirstOrDefault(a => Eq(J.Str(a, "Email"), email));
            if (acc == null) { await Json(ctx, ApiResponse("No account for this email.")); return; }
            store.StubAdd("passwordresets", new JsonObject { ["Email"] = J.Str(acc, "Email"), ["UserName"] = J.Str(acc, "UserName"), ["RequestedAt"] = DateTime.UtcNow.ToString("o") });
            await Json(ctx, ApiResponse(null));
        }

        static bool CodeIsFor(JsonObject code, string user, JsonObject acc) =>
            Eq(J.Str(code, "UserID"), user) || (acc != null && (Eq(J.Str(code, "UserID"), J.Str(acc, "UserName")) || Eq(J.Str(code, "UserID"), J.Str(acc, "Email"))));

        static async Task UserVerification(HttpContext ctx, Store store)
        {
            var code = Q(ctx, "smscode")?.Trim();
            var user = Q(ctx, "UserID")?.Trim();
            var acc = FindAccount(store, user);
            var hit = string.IsNullOrEmpty(code) || string.IsNullOrEmpty(user) ? null :
                store.StubUpdate("smscodes", c => J.Str(c, "Code") == code && !J.Bool(c, "Used") && CodeIsFor(c, user, acc),
                    c => { c["Used"] = true; c["VerifiedAt"] = DateTime.UtcNow.ToString("o"); });
            await Text(ctx, hit != null ? 200 : 400, hit != null ? "Verified" : "Invalid verification code");
        }

        static async Task ChangePassword(HttpContext ctx, Store store)
        {
            var b = await Body(ctx) as JsonObject;
            var caller = store.Caller(ctx);
            var user = caller?.UserName ?? J.Str(b, "UserID") ?? J.Str(b, "UsernameOrEmail") ?? J.Str(b, "UserName") ?? J.Str(b, "Email");
            var acc = FindAccount(store, user);
            var current = J.Str(b, "CurrentPassword") ?? J.Str(b, "OldPassword");
            var newPwd = J.Str(b, "NewPassword");
            var confirm = J.Str(b, "ConfirmPassword");
            string error =
                acc == null ? "Unknown user." :
                newPwd == null || newPwd.Length < 6 ? "The new password must be at least 6 characters long." :
                confirm != null && confirm != newPwd ? "The password and confirmation password do not match." : null;
            if (error == null && !(current != null && current == J.Str(acc, "Password")))
            {
                // No current password: a verification code checked in the last 15 minutes stands for it (once).
                var since = DateTime.UtcNow.AddMinutes(-15);
                var verified = store.StubUpdate("smscodes",
                    c => J.Bool(c, "Used") && !J.Bool(c, "PasswordChanged") && CodeIsFor(c, user, acc)
                         && DateTime.TryParse(J.Str(c, "VerifiedAt"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var at) && at >= since,
                    c => c["PasswordChanged"] = true);
                if (verified == null) error = "The current password is incorrect.";
            }
            if (error != null) { await Json(ctx, ApiResponse(error)); return; }
            var name = J.Str(acc, "UserName");
            store.StubUpdate("accounts", a => Eq(J.Str(a, "UserName"), name), a => a["Password"] = newPwd);
            await Json(ctx, ApiResponse(null));
        }

        // =============== patient record ===============

        static string PatientParam(HttpContext ctx, Store store) =>
            Q(ctx, "PatientDemographicsID") ?? Q(ctx, "id") ?? store.Caller(ctx)?.PatientId.ToString() ?? "";

        static JsonObject PatientHealth(Store store, string patientId)
        {
            var result = new JsonObject
            {
                ["PatientDemographicsID"] = J.Long(JsonValue.Create(patientId)),
                ["Description"] = null,
                ["Code"] = null,
            };
            foreach (var (list, entity) in HealthLists)
                result[list] = Arr(store.Where(entity, o => J.Matches(J.Get(o, "PatientDemographicsID"), patientId)));
            return result;
        }

        /// <summary>A document whose file the server keeps lives at its GetDocument address (not on the device that sent it).</summary>
        static JsonObject DocumentPaths(HttpContext ctx, Store store, JsonObject health)
        {
            foreach (var doc in (J.Get(health, "DocumentsSchema") as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                if (store.GetBlob("documents/" + Store.SafeName(J.Str(doc, "DocumentId"))) != null)
                    J.Set(doc, "Path", $"{BaseUrl(ctx)}/api/DocumentsSchemas/GetDocument?PatientID={J.Str(doc, "PatientDemographicsId")}&DocumentID={J.Str(doc, "DocumentCatId")}&FolderID={J.Str(doc, "DocumentId")}");
            return health;
        }

        static async Task UpdatePatientProfile(HttpContext ctx, Store store)
        {
            var (json, files) = await ReadMultipart(ctx.Request);
            if (json == null) { await Json(ctx, Message("The JSON part (PatientDemographic) is missing"), 400); return; }
            var id = J.Long(json, "PatientDemographicsID");
            if (id <= 0) id = store.Caller(ctx)?.PatientId ?? 0;
            JsonObject stored;
            if (id > 0 && store.Get("PatientDemographics", id.ToString()) != null)
                stored = store.Update("PatientDemographics", o => J.Long(o, "PatientDemographicsID") == id, o =>
                {
                    foreach (var kv in json.ToList()) J.Set(o, kv.Key, kv.Value?.DeepClone());
                    J.Set(o, "PatientDemographicsID", id);
                });
            else
            {
                if (id > 0) J.Set(json, "PatientDemographicsID", id);
                stored = store.Insert("PatientDemographics", (JsonObject)json.DeepClone());
                id = J.Long(stored, "PatientDemographicsID");
            }
            var picture = files.FirstOrDefault(f => f.Name == "file");
            if (picture.Data != null) store.PutBlob($"patients/{id}.jpg", picture.Data);
            await Json(ctx, stored);
        }

        // =============== documents ===============

        static async Task UploadDocument(HttpContext ctx, Store store)
        {
            var (json, files) = await ReadMultipart(ctx.Request);
            if (json == null) { await Json(ctx, Message("The JSON part (DocumentsSchema) is missing"), 400); return; }
            var file = files.FirstOrDefault(f => f.Name == "file");
            if (J.Str(json, "DocumentExtention") == null && file.FileName != null) J.Set(json, "DocumentExtention", Path.GetExtension(file.FileName));
            var stored = store.Insert("DocumentsSchemas", json);
            if (file.Data != null) store.PutBlob("documents/" + Store.SafeName(J.Str(stored, "DocumentId")), file.Data);
            await Json(ctx, stored);
        }

        static Task SendDocument(HttpContext ctx, Store store, string documentId)
        {
            if (string.IsNullOrEmpty(documentId)) return NotFound(ctx, "No document id");
            var meta = store.Get("DocumentsSchemas", documentId);
            var id = J.Str(meta, "DocumentId") ?? documentId;
            return Blob(ctx, store, "documents/" + Store.SafeName(Guid.TryParse(id, out var g) ? g.ToString() : id), ContentType(J.Str(meta, "DocumentExtention")));
        }

        // =============== provider side ===============

        /// <summary>The stored Provider document; a missing <c>practice</c> is filled from Practices with its PracticeLocations.</summary>
        internal static JsonObject ProviderDoc(Store store, long providerId)
        {
            if (providerId <= 0) return null;
            var doc = store.Get("Providers", providerId.ToString(CultureInfo.InvariantCulture));
            if (doc == null) return null;
            var practiceId = J.Long(doc, "practiceID");
            if (J.Get(doc, "practice") == null && practiceId > 0)
            {
                var practice = store.Get("Practices", practiceId.ToString(CultureInfo.InvariantCulture));
                if (practice != null)
                {
                    if (J.Get(practice, "PracticeLocations") == null) practice["PracticeLocations"] = Arr(Locations(store, practiceId));
                    J.Set(doc, "practice", practice);
                }
            }
            return doc;
        }

        static List<JsonObject> Locations(Store store, long practiceId) =>
            store.Where("PracticeLocations", l => J.Long(l, "PracticeId") == practiceId);

        static JsonArray PatientList(HttpContext ctx, Store store)
        {
            var providerId = J.Long(JsonValue.Create(Q(ctx, "id") ?? "0"));
            if (providerId <= 0) providerId = store.Caller(ctx)?.ProviderId ?? 0;
            var name = Q(ctx, "PatientName")?.Trim() ?? "";
            var practiceId = J.Long(store.Get("Providers", providerId.ToString()), "practiceID");
            var visits = store.Where("ScheduleAppointments", a => J.Long(a, "ProviderId") == providerId);
            var seen = new HashSet<long>(visits.Select(a => J.Long(a, "PatientDemographicsId")));
            var patients = store.Where("PatientDemographics", p =>
                (practiceId > 0 && J.Long(p, "PracticeID") == practiceId) || (providerId > 0 && J.Long(p, "PrimaryProviderID") == providerId)
                || seen.Contains(J.Long(p, "PatientDemographicsID")));
            var baseUrl = BaseUrl(ctx);
            return Arr(patients.Where(p =>
            {
                if (name.Length == 0) return true;
                var first = J.Str(p, "FirstName") ?? ""; var last = J.Str(p, "LastName") ?? "";
                return new[] { first, last, first + " " + last, last + " " + first }.Any(s => s.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
            }).Select(p =>
            {
                var id = J.Long(p, "PatientDemographicsID");
                var lastVisit = visits.Where(a => J.Long(a, "PatientDemographicsId") == id).Select(a => J.Str(a, "StartTime") ?? J.Str(a, "DateOfAppointment"))
                    .Where(s => s != null).OrderByDescending(s => s, StringComparer.Ordinal).FirstOrDefault();
                return new JsonObject
                {
                    ["PatientDemographicsID"] = id,
                    ["FirstName"] = J.Str(p, "FirstName"),
                    ["LastName"] = J.Str(p, "LastName"),
                    ["PatientFullName"] = (J.Str(p, "FirstName") + " " + J.Str(p, "LastName")).Trim(),
                    ["DOB"] = J.Str(p, "DOB"),
                    ["Gender"] = J.Str(p, "Gender"),
                    ["MRN"] = J.Str(p, "MRN"),
                    ["PracticeID"] = J.Long(p, "PracticeID"),
                    ["LastVisitDate"] = lastVisit,
                    ["PictureURL"] = $"{baseUrl}/api/PatientDemographics/GetProfileImage?PatientDemographicsID={id}",
                };
            }));
        }

        static async Task FindADoctor(HttpContext ctx, Store store)
        {
            var b = await Body(ctx) as JsonObject ?? new JsonObject();
            string name = Blank(J.Str(b, "Name")), speciality = Blank(J.Str(b, "Speciality")), interest = Blank(J.Str(b, "ClinincalInterest") ?? J.Str(b, "ClinicalInterest")), gender = Blank(J.Str(b, "Gender"));
            if (name == null && speciality == null && interest == null && gender == null && !J.Bool(b, "All")) { await Json(ctx, new JsonArray()); return; }
            var nurses = new HashSet<long>(store.StubList("accounts").Where(a => Eq(J.Str(a, "Role"), "nurse")).Select(a => J.Long(a, "ProviderID")));
            var baseUrl = BaseUrl(ctx);
            var rows = store.Where("Providers", p => !nurses.Contains(J.Long(p, "providerID"))).Select(p => FindProviderRow(store, p, baseUrl)).Where(r =>
                (name == null || new[] { "FirstName", "LastName", "ProviderFullName" }.Any(f => (J.Str(r, f) ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))
                && (gender == null || Eq(J.Str(r, "GenderCode"), gender.Substring(0, 1)))
                && (speciality == null || (J.Str(r, "SpecialityName") ?? "").IndexOf(speciality, StringComparison.OrdinalIgnoreCase) >= 0)
                && (interest == null || (J.Str(r, "ClinicalInterest") ?? "").IndexOf(interest, StringComparison.OrdinalIgnoreCase) >= 0));
            await Json(ctx, Arr(rows));
        }

        static string Blank(string s) => string.IsNullOrWhiteSpace(s) ? null : s.Trim();

        /// <summary>A View_FindProvider row built from a Provider document.</summary>
        static JsonObject FindProviderRow(Store store, JsonObject p, string baseUrl)
        {
            var id = J.Long(p, "providerID");
            string first = J.Str(p, "firstName"), last = J.Str(p, "lastName");
            var specialities = (J.Get(p, "providerSpecialities") as JsonArray)?.OfType<JsonObject>()
                .Select(s => J.Str(J.Path(s, "speciality", "specialityName"))).Where(s => s != null).ToList() ?? new List<string>();
            if (J.Str(p, "SpecialityName") != null) specialities.Insert(0, J.Str(p, "SpecialityName"));
            var interests = (J.Get(p, "providerCIs") as JsonArray)?.OfType<JsonObject>()
                .Select(c => J.Str(J.Path(c, "clinicalInterest", "clinicalInterest"))).Where(s => s != null).ToList() ?? new List<string>();
            if (J.Str(p, "ProviderInterest") != null) interests.InsertRange(0, J.Str(p, "ProviderInterest").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            var gender = J.Str(p, "GenderCode") ?? (J.Long(p, "genderID") == 1 ? "M" : J.Long(p, "genderID") == 2 ? "F" : null);
            var practice = store.Get("Practices", J.Long(p, "practiceID").ToString());
            return new JsonObject
            {
                ["ProviderID"] = id,
                ["FirstName"] = first,
                ["LastName"] = last,
                ["ProviderFullName"] = J.Str(p, "providerFullName") ?? (first + " " + last).Trim(),
                ["NameInitials"] = J.Str(p, "nameInitials"),
                ["DegreeDetails"] = J.Str(p, "degreeDetails"),
                ["GenderCode"] = gender,
                ["SpecialityName"] = string.Join(", ", specialities.Distinct(StringComparer.OrdinalIgnoreCase)),
                ["ClinicalInterest"] = string.Join(", ", interests.Distinct(StringComparer.OrdinalIgnoreCase)),
                ["PracticeName"] = J.Str(J.Get(p, "practice") as JsonObject, "PracticeName") ?? J.Str(practice, "PracticeName"),
                ["PracticeID"] = J.Long(p, "practiceID"),
                ["CityState"] = J.Str(p, "CityState"),
                ["PictureUrl"] = J.Str(p, "PictureUrl") ?? J.Str(p, "url"),
            };
        }

        static JsonArray CareTeam(Store store, string patientId)
        {
            var patient = store.Get("PatientDemographics", patientId);
            var ids = new List<long>();
            if (J.Long(patient, "PrimaryProviderID") > 0) ids.Add(J.Long(patient, "PrimaryProviderID"));
            ids.AddRange(store.Where("ScheduleAppointments", a => J.Matches(J.Get(a, "PatientDemographicsId"), patientId)).Select(a => J.Long(a, "ProviderId")));
            return Arr(ids.Where(i => i > 0).Distinct().Select(i => ProviderDoc(store, i)).Where(d => d != null));
        }

        /// <summary>View_PatientScheduledAppointment rows: the patient's stored ScheduleAppointments with the provider and the location, newest first.</summary>
        static JsonArray ScheduledAppointments(Store store, string patientId) =>
            Arr(store.Where("ScheduleAppointments", a => J.Matches(J.Get(a, "PatientDemographicsId"), patientId)).Select(a =>
            {
                var provider = store.Get("Providers", J.Long(a, "ProviderId").ToString(CultureInfo.InvariantCulture));
                var location = store.Get("PracticeLocations", J.Long(a, "PracticeLocationId").ToString(CultureInfo.InvariantCulture));
                var row = new JsonObject();
                foreach (var f in new[] { "AppointmentID", "Subject", "Complaint", "AppointmentStatusID", "ProviderID", "PracticeID", "PracticeLocationID", "PatientDemographicsID", "DateOfAppointment", "EntrySource", "StartTime", "EndTime", "AppointmentMode" })
                    row[f] = J.Get(a, f)?.DeepClone();
                row["ProviderFullName"] = J.Str(provider, "providerFullName");
                row["DegreeDetails"] = J.Str(provider, "degreeDetails");
                foreach (var f in new[] { "LocationName", "AddressLine1", "AddressLine2", "City", "State", "Zip", "Phone" })
                    row[f] = J.Str(location, f);
                return row;
            }).OrderByDescending(r => J.Str(r, "StartTime"), StringComparer.Ordinal));

        /// <summary>Free slots for the coming days from AppointmentSettings (provider, location), minus booked ScheduleAppointments; times in UTC.</summary>
        static JsonArray AppointmentSlots(HttpContext ctx, Store store)
        {
            var providerId = Q(ctx, "ProviderID") ?? "";
            var locationId = Q(ctx, "PracticeLocationID") ?? "";
            int.TryParse(Q(ctx, "Duration"), out var duration);
            if (!int.TryParse(Q(ctx, "Days"), out var days) || days <= 0) days = 14;
            var settings = store.Where("AppointmentSettings", s => J.Matches(J.Get(s, "ProviderID"), providerId) && J.Matches(J.Get(s, "PracticeLocationID"), locationId));
            var booked = new HashSet<DateTime>(store.Where("ScheduleAppointments", a => J.Matches(J.Get(a, "ProviderId"), providerId))
                .Select(a => DateTimeOffset.TryParse(J.Str(a, "StartTime"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var t) ? t.UtcDateTime : DateTime.MinValue));
            var location = store.Get("PracticeLocations", locationId);
            var now = DateTime.UtcNow;
            var result = new JsonArray();
            for (int d = 0; d < days; d++)
            {
                foreach (var s in settings)
                {
                    var offset = TimeSpan.FromMinutes(J.Long(s, "UTCOffsetMinutes"));
                    var localDate = (now + offset).Date.AddDays(d);
                    if (!WorksOn(s, localDate.DayOfWeek)) continue;
                    var step = duration > 0 ? duration : J.Long(s, "SlotDuration") > 0 ? (int)J.Long(s, "SlotDuration") : J.Long(location, "SlotDuration") > 0 ? (int)J.Long(location, "SlotDuration") : 15;
                    if (!TimeSpan.TryParse(J.Str(s, "StartTime"), CultureInfo.InvariantCulture, out var from) || !TimeSpan.TryParse(J.Str(s, "EndTime"), CultureInfo.InvariantCulture, out var to)) continue;
                    var slots = new JsonArray();
                    int n = 0;
                    for (var t = from; t + TimeSpan.FromMinutes(step) <= to; t += TimeSpan.FromMinutes(step))
                    {
                        var start = DateTime.SpecifyKind(localDate + t - offset, DateTimeKind.Utc);
                        if (start <= now || booked.Contains(start)) continue;
                        slots.Add(new JsonObject { ["ID"] = ++n, ["StartTime"] = start.ToString("yyyy-MM-ddTHH:mm:ssZ"), ["EndTime"] = start.AddMinutes(step).ToString("yyyy-MM-ddTHH:mm:ssZ") });
                    }
                    if (slots.Count == 0) continue;
                    result.Add(new JsonObject
                    {
                        ["AppointmentSettingDaysID"] = (int)(J.Long(s, "AppointmentSettingID") * 10 + (int)localDate.DayOfWeek),
                        ["DateTime"] = localDate.ToString("yyyy-MM-ddT00:00:00"),
                        ["Slots"] = slots,
                    });
                }
            }
            return result;
        }

        static bool WorksOn(JsonObject setting, DayOfWeek day)
        {
            if (!(J.Get(setting, "Days") is JsonArray list)) return day != DayOfWeek.Saturday && day != DayOfWeek.Sunday;
            return list.Any(v =>
            {
                var s = J.Str(v) ?? "";
                if (int.TryParse(s, out var i)) return i == (int)day;
                return s.Length >= 3 && day.ToString().StartsWith(s.Substring(0, 3), StringComparison.OrdinalIgnoreCase);
            });
        }

        static Task Transaction(HttpContext ctx, Store store)
        {
            var tranx = Q(ctx, "TranxID").Trim();
            var patient = Q(ctx, "PatientID") ?? "";
            var row = store.Where("TransationMasters", t => Eq(J.Str(t, "TranxID"), tranx)).FirstOrDefault();
            if (row == null) return Json(ctx, ApiResponse("Invalid transaction ID."));
            var owner = J.Long(row, "PatientID");
            if (J.Str(row, "IsUsed") == "true" || owner > 0 && !J.Matches(J.Get(row, "PatientID"), patient)) return Json(ctx, ApiResponse("This transaction ID has already been used."));
            store.Update("TransationMasters", t => Eq(J.Str(t, "TranxID"), tranx), t =>
            {
                J.Set(t, "PatientID", J.Long(JsonValue.Create(patient)));
                J.Set(t, "IsUsed", true);
                J.Set(t, "UsedDate", DateTime.UtcNow.ToString("o"));
            });
            return Json(ctx, ApiResponse(null));
        }

        // =============== tele-messenger ===============

        static JsonArray MessagesSince(HttpContext ctx, Store store)
        {
            var since = ParseDate(Q(ctx, "dateTime"));
            var caller = store.Caller(ctx);
            HashSet<long> rooms = null;
            if (caller != null)
                rooms = new HashSet<long>(store.Where("View_ChatMember", r => caller.PracticeId > 0 && J.Long(r, "PracticeID") == caller.PracticeId).Select(r => J.Long(r, "ChatRoomID")));
            return Arr(store.Where("TeleMessengers", m =>
            {
                if (since != null)
                {
                    // the clock time as the app wrote it, compared with the app's own date
                    if (!DateTimeOffset.TryParse(J.Str(m, "dated"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var at) || at.DateTime < since.Value) return false;
                }
                if (caller == null) return true;
                return J.Long(m, "senderid") == caller.Id || J.Long(m, "receiverid") == caller.Id || rooms.Contains(J.Long(m, "chatroomid"));
            }).OrderBy(m => J.Long(m, "mid")));
        }

        static DateTime? ParseDate(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            var m = Regex.Match(s.Trim(), @"^(\d{1,2})\D(\d{1,2})\D(\d{4})");
            if (m.Success) return new DateTime(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : (DateTime?)null;
        }

        static async Task UploadChatFile(HttpContext ctx, Store store)
        {
            var (json, files) = await ReadMultipart(ctx.Request);
            if (json == null) { await Json(ctx, Message("The JSON part (TeleMessenger) is missing"), 400); return; }
            var messageId = J.Str(json, "messageid");
            if (!Guid.TryParse(messageId, out var g) || g == Guid.Empty) J.Set(json, "messageid", (messageId = Guid.NewGuid().ToString()));
            foreach (var f in files.Where(f => (f.Name == "file" || f.Name == "File") && f.Data != null))
                store.PutBlob(ChatHub.FileKey(messageId, f.FileName ?? ""), f.Data);
            var existing = store.Get("TeleMessengers", messageId);
            JsonObject stored;
            if (existing == null)
            {
                J.Set(json, "uploaded", true);
                stored = store.Insert("TeleMessengers", json);
            }
            else stored = store.Update("TeleMessengers", m => J.Matches(J.Get(m, "messageid"), messageId), m => J.Set(m, "uploaded", true));
            var mid = J.Long(stored, "mid");
            await Json(ctx, new JsonObject
            {
                ["Successful"] = true,
                ["ErrorMessage"] = null,
                ["Response"] = new JsonObject
                {
                    ["ActionDetails"] = new JsonObject
                    {
                        ["ActionName"] = "GetTeleMessenger",
                        ["RouteValues"] = new JsonObject { ["id"] = mid },
                        ["Value"] = stored,
                        ["StatusCode"] = 201,
                    },
                    ["ID"] = mid,
                },
            });
        }

        // =============== plumbing ===============

        static Task List(HttpContext ctx, Store store, string entity) =>
            Json(ctx, Arr(store.List(entity, ctx.Request.Query.Select(kv => new KeyValuePair<string, string>(kv.Key, kv.Value.ToString())))));

        internal static string Q(HttpContext ctx, string name)
        {
            var v = ctx.Request.Query[name];
            return v.Count == 0 ? null : v.ToString();
        }

        static string Route(HttpContext ctx, string name) => ctx.Request.RouteValues[name]?.ToString();

        internal static string BaseUrl(HttpContext ctx) => $"{ctx.Request.Scheme}://{ctx.Request.Host}";

        internal static JsonArray Arr(IEnumerable<JsonObject> items) => new JsonArray(items.Select(i => (JsonNode)i).ToArray());

        static JsonObject Message(string text) => new JsonObject { ["Message"] = text };

        internal static async Task<JsonNode> Body(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8);
            return J.Parse(await reader.ReadToEndAsync());
        }

        internal static Task Json(HttpContext ctx, JsonNode body, int status = 200)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            return ctx.Response.WriteAsync(J.Text(body));
        }

        internal static Task Text(HttpContext ctx, int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            return ctx.Response.WriteAsync(text);
        }

        internal static Task NotFound(HttpContext ctx, string text) => Json(ctx, Message(text), 404);

        static Task Bytes(HttpContext ctx, byte[] data, string contentType)
        {
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength = data.Length;
            return ctx.Response.Body.WriteAsync(data, 0, data.Length);
        }

        static Task Blob(HttpContext ctx, Store store, string key, string contentType)
        {
            var data = store.GetBlob(key);
            return data == null ? NotFound(ctx, "No file") : Bytes(ctx, data, contentType);
        }

        internal static string ContentType(string ext)
        {
            switch ((ext ?? "").TrimStart('.').ToLowerInvariant())
            {
                case "jpg": case "jpeg": return "image/jpeg";
                case "png": return "image/png";
                case "gif": return "image/gif";
                case "webp": return "image/webp";
                case "mp4": return "video/mp4";
                case "m4a": return "audio/mp4";
                case "mp3": return "audio/mpeg";
                case "wav": return "audio/wav";
                case "pdf": return "application/pdf";
                case "json": return "application/json";
                case "txt": return "text/plain";
                default: return "application/octet-stream";
            }
        }

        /// <summary>
        /// Reads a multipart body section by section: the part without a name (or a JSON part without a file name) is the
        /// JSON document; the others are files by their exact (case-sensitive) name, e.g. <c>file</c> and <c>File</c>.
        /// </summary>
        static async Task<(JsonObject Json, List<(string Name, string FileName, byte[] Data)> Files)> ReadMultipart(HttpRequest req)
        {
            var files = new List<(string, string, byte[])>();
            JsonObject json = null;
            if (!MediaTypeHeaderValue.TryParse(req.ContentType, out var mediaType)) return (null, files);
            var boundary = HeaderUtilities.RemoveQuotes(mediaType.Boundary).Value;
            if (string.IsNullOrEmpty(boundary)) return (null, files);
            var reader = new MultipartReader(boundary, req.Body) { BodyLengthLimit = null };
            MultipartSection section;
            while ((section = await reader.ReadNextSectionAsync()) != null)
            {
                ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var cd);
                var name = cd == null ? null : HeaderUtilities.RemoveQuotes(cd.Name).Value;
                var fileName = cd == null ? null : HeaderUtilities.RemoveQuotes(cd.FileName).Value;
                if (string.IsNullOrEmpty(fileName) && cd != null && cd.FileNameStar.HasValue) fileName = cd.FileNameStar.Value;
                using var ms = new MemoryStream();
                await section.Body.CopyToAsync(ms);
                bool isJson = string.IsNullOrEmpty(fileName) && (string.IsNullOrEmpty(name) || (section.ContentType ?? "").Contains("json", StringComparison.OrdinalIgnoreCase));
                if (isJson && json == null) json = J.Parse(Encoding.UTF8.GetString(ms.ToArray())) as JsonObject;
                else files.Add((name, fileName, ms.ToArray()));
            }
            return (json, files);
        }
    }
}
