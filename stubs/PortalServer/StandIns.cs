// Replacement for the portal's web API (a stand-in): stand-ins for the outside data services (places, geocoding, NLM health topics, symptom checker, weather) answering from loaded data, and the /_stub admin calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace PortalServer
{
    public static class StandIns
    {
        public static void Map(WebApplication app, Store store)
        {
            // ----- admin: data sets (places, addresses, healthtopics, diagnoses, weather, smscodes, accounts …) -----
            app.MapGet("/_stub/requests", ctx => Api.Json(ctx, store.Requests()));
            app.MapDelete("/_stub/requests", ctx => { store.ClearRequests(); ctx.Response.StatusCode = 204; return Task.CompletedTask; });
            app.MapPut("/_stub/static/{**path}", async ctx =>
            {
                using var ms = new System.IO.MemoryStream();
                await ctx.Request.Body.CopyToAsync(ms);
                store.PutStatic(ctx.Request.RouteValues["path"]?.ToString() ?? "", ms.ToArray());
                ctx.Response.StatusCode = 204;
            });
            app.MapGet("/_stub/{name}", ctx => Api.Json(ctx, Api.Arr(store.StubList(Name(ctx)))));
            app.MapPost("/_stub/{name}", async ctx =>
            {
                var body = await Api.Body(ctx);
                if (!(body is JsonObject || body is JsonArray)) { await Api.Json(ctx, new JsonObject { ["Message"] = "Send a JSON object or array" }, 400); return; }
                var added = store.StubAdd(Name(ctx), body);
                await Api.Json(ctx, new JsonObject { ["added"] = added, ["count"] = store.StubList(Name(ctx)).Count }, 201);
            });
            app.MapDelete("/_stub/{name}", ctx => { store.StubClear(Name(ctx)); ctx.Response.StatusCode = 204; return Task.CompletedTask; });

            // ----- Google Places nearby search and geocoding -----
            app.MapGet("/maps/api/place/nearbysearch/json", ctx => Api.Json(ctx, Nearby(ctx, store)));
            app.MapGet("/maps/api/geocode/json", ctx => Api.Json(ctx, Geocode(ctx, store)));
            app.MapGet("/maps/api/place/details/json", ctx => Api.Json(ctx, Details(ctx, store)));

            // ----- NLM health topics -----
            app.MapGet("/ws/query", ctx => Api.Text(ctx, 200, HealthTopics(Api.Q(ctx, "term") ?? "", store), "application/xml; charset=utf-8"));

            // ----- symptom checker -----
            app.MapPost("/api/symptomchecker/diagnose", async ctx => await Api.Json(ctx, Diagnose(await Api.Body(ctx) as JsonObject ?? new JsonObject(), store, Api.BaseUrl(ctx))));
            app.MapPost("/api/symptomchecker/wheretonow", async ctx => await Api.Json(ctx, WhereToNow(await Api.Body(ctx) as JsonObject ?? new JsonObject(), store)));

            // ----- weather (OpenWeatherMap shape) -----
            app.MapGet("/data/2.5/weather", ctx =>
            {
                var w = Weather(ctx, store);
                return w == null ? Api.Json(ctx, new JsonObject { ["cod"] = "404", ["message"] = "city not found" }, 404) : Api.Json(ctx, w);
            });
        }

        static string Name(HttpContext ctx) => Store.SafeName(ctx.Request.RouteValues["name"]?.ToString());

        // ---------- geography ----------

        static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            const double R = 6371000;
            double r(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(r(lat2 - lat1) / 2), 2) + Math.Cos(r(lat1)) * Math.Cos(r(lat2)) * Math.Pow(Math.Sin(r(lng2 - lng1) / 2), 2);
            return 2 * R * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        /// <summary>"lat,lng" — also with a decimal comma ("40,7,-74,0"), as the app formats in the current culture.</summary>
        static bool LatLng(string s, out double lat, out double lng)
        {
            lat = lng = 0;
            if (string.IsNullOrWhiteSpace(s)) return false;
            var p = s.Split(',');
            string a, b;
            if (p.Length == 2) { a = p[0]; b = p[1]; }
            else if (p.Length == 4) { a = p[0] + "." + p[1]; b = p[2] + "." + p[3]; }
            else return false;
            return double.TryParse(a.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat) && double.TryParse(b.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lng);
        }

        static (double Lat, double Lng)? Location(JsonObject o)
        {
            var lat = J.Double(J.Path(o, "geometry", "location", "lat")) ?? J.Double(J.Path(o, "coord", "lat")) ?? J.Double(J.Get(o, "lat"));
            var lng = J.Double(J.Path(o, "geometry", "location", "lng")) ?? J.Double(J.Path(o, "coord", "lon")) ?? J.Double(J.Get(o, "lng"));
            return lat.HasValue && lng.HasValue ? (lat.Value, lng.Value) : ((double, double)?)null;
        }

        static JsonObject Denied() => new JsonObject { ["html_attributions"] = new JsonArray(), ["results"] = new JsonArray(), ["status"] = "REQUEST_DENIED", ["error_message"] = "The provided API key is invalid." };

        static JsonObject Nearby(HttpContext ctx, Store store)
        {
            // Only a missing or blank key is refused and any other key text passes, where Google
            // answers REQUEST_DENIED for a key it does not accept.
            if (string.IsNullOrWhiteSpace(Api.Q(ctx, "key"))) return Denied();
            if (!LatLng(Api.Q(ctx, "location"), out var lat, out var lng))
                return new JsonObject { ["html_attributions"] = new JsonArray(), ["results"] = new JsonArray(), ["status"] = "INVALID_REQUEST" };
            // A missing or unreadable radius falls back to 50000 m, where Google's nearby search
            // answers INVALID_REQUEST without a radius unless rankby=distance is given.
            var radius = double.TryParse(Api.Q(ctx, "radius"), NumberStyles.Float, CultureInfo.InvariantCulture, out var r) ? r : 50000;
            var type = Api.Q(ctx, "type");
            var words = (Api.Q(ctx, "keyword") ?? "").Split(new[] { ' ', ',', '|', '+' }, StringSplitOptions.RemoveEmptyEntries);
            // Matches come nearest first and all in one response, where Google ranks by prominence
            // by default and gives at most 20 per page with a next_page_token.
            var hits = store.StubList("places").Select(p => (Place: p, At: Location(p))).Where(x => x.At.HasValue)
                .Select(x => (x.Place, Meters: Distance(lat, lng, x.At.Value.Lat, x.At.Value.Lng))).Where(x => x.Meters <= radius)
                .Where(x =>
                {
                    var types = (J.Get(x.Place, "types") as JsonArray)?.Select(J.Str).Where(t => t != null).ToList() ?? new List<string>();
                    if (!string.IsNullOrEmpty(type) && !types.Contains(type, StringComparer.OrdinalIgnoreCase)) return false;
                    var text = (J.Str(x.Place, "name") + " " + J.Str(x.Place, "vicinity") + " " + string.Join(" ", types)).ToLowerInvariant();
                    return words.Length == 0 || words.Any(w => text.Contains(w.ToLowerInvariant()));
                })
                .OrderBy(x => x.Meters).Select(x => x.Place).ToList();
            // the phone number and the website come from the place's details only
            hits = hits.Select(p => { var c = (JsonObject)p.DeepClone(); c.Remove("formatted_phone_number"); c.Remove("website"); return c; }).ToList();
            return new JsonObject { ["html_attributions"] = new JsonArray(), ["results"] = Api.Arr(hits), ["status"] = hits.Count > 0 ? "OK" : "ZERO_RESULTS" };
        }

        /// <summary>One stored place by place_id, with only the fields asked for (all when none are named).</summary>
        static JsonObject Details(HttpContext ctx, Store store)
        {
            // Any non-blank key passes, and a missing place_id ends in NOT_FOUND like an unknown
            // one, where Google answers INVALID_REQUEST when place_id is missing.
            if (string.IsNullOrWhiteSpace(Api.Q(ctx, "key"))) return Denied();
            var place = store.StubList("places").FirstOrDefault(p => J.Str(p, "place_id") == Api.Q(ctx, "place_id"));
            if (place == null) return new JsonObject { ["html_attributions"] = new JsonArray(), ["status"] = "NOT_FOUND" };
            var fields = (Api.Q(ctx, "fields") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            var result = new JsonObject();
            foreach (var kv in place.Where(kv => fields.Length == 0 || fields.Contains(kv.Key)).ToList())
                result[kv.Key] = kv.Value?.DeepClone();
            return new JsonObject { ["html_attributions"] = new JsonArray(), ["result"] = result, ["status"] = "OK" };
        }

        static JsonObject Geocode(HttpContext ctx, Store store)
        {
            if (string.IsNullOrWhiteSpace(Api.Q(ctx, "key"))) return Denied();
            var addresses = store.StubList("addresses");
            List<JsonObject> hits;
            // A reverse lookup returns only stored addresses within 5 km of the point, nearest
            // first, where Google returns the addresses at the point itself, most specific first.
            if (LatLng(Api.Q(ctx, "latlng"), out var lat, out var lng))
                hits = addresses.Select(a => (A: a, At: Location(a))).Where(x => x.At.HasValue)
                    .Select(x => (x.A, M: Distance(lat, lng, x.At.Value.Lat, x.At.Value.Lng))).Where(x => x.M <= 5000)
                    .OrderBy(x => x.M).Select(x => x.A).ToList();
            else
            {
                // With neither a readable latlng nor an address this answers ZERO_RESULTS, where
                // Google's geocoder answers INVALID_REQUEST, and the address match is a plain
                // case-insensitive substring test on formatted_address.
                var text = Api.Q(ctx, "address") ?? "";
                hits = text.Length == 0 ? new List<JsonObject>() : addresses.Where(a => (J.Str(a, "formatted_address") ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            }
            return new JsonObject { ["results"] = Api.Arr(hits), ["status"] = hits.Count > 0 ? "OK" : "ZERO_RESULTS" };
        }

        // ---------- NLM health topics ----------

        static readonly HashSet<string> StopWords = new HashSet<string> { "and", "the", "for", "with", "without", "not", "other", "unspecified" };

        /// <summary>Topics {title, url, summary, keywords[]} whose text holds words of the term, most words first; NLM's XML shape.</summary>
        static string HealthTopics(string term, Store store)
        {
            var words = System.Text.RegularExpressions.Regex.Split(term.ToLowerInvariant(), @"[^\p{L}\p{N}]+").Where(w => w.Length > 2 && !StopWords.Contains(w)).ToList();
            var hits = store.StubList("healthtopics").Select(t =>
            {
                var title = J.Str(t, "title") ?? "";
                var keywords = (J.Get(t, "keywords") as JsonArray)?.Select(J.Str).Where(k => k != null) ?? Enumerable.Empty<string>();
                var text = (title + " " + string.Join(" ", keywords) + " " + J.Str(t, "summary")).ToLowerInvariant();
                var found = words.Count(text.Contains);
                var rank = words.Count(title.ToLowerInvariant().Contains);
                return (Topic: t, Found: found, Rank: rank);
            }).Where(x => x.Found > 0).OrderByDescending(x => x.Found).ThenByDescending(x => x.Rank).Select(x => x.Topic).ToList();
            var list = new XElement("list", new XAttribute("num", hits.Count), new XAttribute("start", 0), new XAttribute("per", hits.Count),
                hits.Select((t, i) => new XElement("document", new XAttribute("rank", i), new XAttribute("url", J.Str(t, "url") ?? ""),
                    new XElement("content", new XAttribute("name", "title"), J.Str(t, "title") ?? ""),
                    new XElement("content", new XAttribute("name", "FullSummary"), J.Str(t, "summary") ?? ""))));
            // The file and server elements hold fixed text, not values from NLM's own search
            // service.
            var doc = new XElement("nlmSearchResult", new XElement("term", term), new XElement("file", "viv_stub"), new XElement("server", "PortalServer"),
                new XElement("count", hits.Count), new XElement("retstart", 0), new XElement("retmax", hits.Count), list);
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + doc.ToString(SaveOptions.DisableFormatting);
        }

        // ---------- symptom checker ----------

        static int? AgeFromDob(string dob)
        {
            if (dob != null && dob.Length == 8 && DateTime.TryParseExact(dob, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
            {
                var age = DateTime.UtcNow.Year - d.Year;
                if (d.Date > DateTime.UtcNow.Date.AddYears(-age)) age--;
                return age;
            }
            return null;
        }

        /// <summary>The app's age groups (dob "1".."10" when the check is for someone else): youngest and oldest age in years.</summary>
        static readonly Dictionary<string, (int Min, int Max)> AgeGroups = new Dictionary<string, (int, int)>
        {
            ["1"] = (0, 0), ["2"] = (0, 1), ["3"] = (1, 5), ["10"] = (6, 12), ["4"] = (13, 16),
            ["7"] = (17, 29), ["5"] = (30, 39), ["8"] = (40, 49), ["9"] = (50, 64), ["6"] = (65, 130),
        };

        /// <summary>
        /// Diagnoses {diagnoses_id, diagnoses_name, symptoms[], red_flag, common_diagnoses, sex?, age_min?, age_max?, pregnancy_only?}:
        /// filtered by sex, age (a date of birth or an age group) and pregnancy ("2" = pregnant, as the app sends "Yes"),
        /// scored by matched symptoms, best first.
        /// </summary>
        static JsonObject Diagnose(JsonObject check, Store store, string baseUrl)
        {
            var chosen = (J.Str(check, "conditions") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(c => c.ToLowerInvariant()).ToList();
            var sex = (J.Str(check, "sex") ?? "").Trim();
            sex = sex.Length > 0 ? sex.Substring(0, 1).ToUpperInvariant() : "";
            var age = AgeFromDob(J.Str(check, "dob"));
            var (youngest, oldest) = age.HasValue ? (age.Value, age.Value) : AgeGroups.TryGetValue(J.Str(check, "dob") ?? "", out var g) ? g : (0, 130);
            var pregnant = J.Str(check, "pregnant") == "2";
            var scored = store.StubList("diagnoses").Select<JsonObject, (JsonObject D, int Score)>(d =>
            {
                var dsex = (J.Str(d, "sex") ?? "").Trim().ToUpperInvariant();
                if (dsex.Length > 0 && sex.Length > 0 && dsex[0] != sex[0]) return (d, 0);
                if (J.Get(d, "age_min") != null && oldest < J.Long(d, "age_min")) return (d, 0);
                if (J.Get(d, "age_max") != null && youngest > J.Long(d, "age_max")) return (d, 0);
                if (J.Bool(d, "pregnancy_only") && !pregnant) return (d, 0);
                var symptoms = (J.Get(d, "symptoms") as JsonArray)?.Select(J.Str).Where(s => s != null).Select(s => s.ToLowerInvariant()).ToList() ?? new List<string>();
                return (d, chosen.Count(c => symptoms.Any(s => s == c || s.Contains(c) || c.Contains(s))));
            }).Where(x => x.Score > 0).OrderByDescending(x => x.Score).ThenByDescending(x => J.Bool(x.D, "red_flag")).ThenBy(x => J.Str(x.D, "diagnoses_name")).ToList();

            var list = new JsonArray(scored.Select(x => (JsonNode)new JsonObject
            {
                ["diagnoses_id"] = J.Str(x.D, "diagnoses_id"),
                ["diagnoses_name"] = J.Str(x.D, "diagnoses_name"),
                ["red_flag"] = J.Bool(x.D, "red_flag"),
                ["common_diagnoses"] = J.Bool(x.D, "common_diagnoses"),
                ["weightage"] = x.Score,
            }).ToArray());
            var top = scored.Count > 0 ? J.Str(scored[0].D, "diagnoses_id") : "";
            var url = $"{baseUrl}/api/symptomchecker/triage?dx={Uri.EscapeDataString(top ?? "")}&age={Uri.EscapeDataString(J.Str(check, "dob") ?? "")}&sex={sex}"
                    + $"&pregnant={Uri.EscapeDataString(J.Str(check, "pregnant") ?? "0")}&region={Uri.EscapeDataString(J.Str(check, "region") ?? "")}&flag=sortbyRW_advanced"
                    + "&Q1=0&Q2=0&Q3=0&Q4=0&Q5=0&Q6=0&Q7=0";
            return new JsonObject { ["diagnoses_checklist"] = new JsonObject { ["diagnoses"] = list, ["triage_api_url"] = url } };
        }

        /// <summary>Triage score 1–100: the answers q1..q7 (the app's Triage offers 4, 3, 3, 4, 3, 3 and 2 options, value 1 = best) give up to
        /// 70 at the worst (a sum of 15 above the best), a red-flag dx adds 25.</summary>
        static JsonObject WhereToNow(JsonObject check, Store store)
        {
            var answers = Enumerable.Range(1, 7).Select(i => (int)Math.Clamp(J.Long(check, "q" + i), 0, 4)).ToList();
            var sum = answers.Sum(a => Math.Max(0, a - 1));
            var dx = J.Str(check, "dx") ?? "";
            var red = store.StubList("diagnoses").Any(d => J.Str(d, "diagnoses_id") == dx && J.Bool(d, "red_flag"));
            var score = Math.Clamp(1 + (int)Math.Round(sum / 15.0 * 70) + (red ? 25 : 0), 1, 100);
            return new JsonObject { ["where_to_now"] = new JsonObject { ["triage_score"] = score.ToString(CultureInfo.InvariantCulture) } };
        }

        /// <summary>SymtomList.json when the data folder has none: the distinct symptoms of the loaded diagnoses.</summary>
        public static JsonObject SymptomList(Store store)
        {
            var symptoms = store.StubList("diagnoses").SelectMany(d => (J.Get(d, "symptoms") as JsonArray)?.Select(J.Str) ?? Enumerable.Empty<string>())
                .Where(s => !string.IsNullOrWhiteSpace(s)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(s => s, StringComparer.OrdinalIgnoreCase);
            return new JsonObject
            {
                ["predictive"] = new JsonObject { ["updated_date"] = DateTime.UtcNow.ToString("yyyy-MM-dd"), ["predictive_text"] = new JsonArray(symptoms.Select(s => (JsonNode)s).ToArray()) },
                ["regions"] = new JsonObject { ["travel_history"] = new JsonObject { ["region"] = new JsonArray() } },
                ["pregnencies"] = new JsonObject { ["pregnancies"] = new JsonObject { ["pregnancy"] = new JsonArray() } },
            };
        }

        // ---------- weather ----------

        /// <summary>
        /// Stored {name, coord:{lat,lon}, weather:[{main,description,icon}], main:{temp …}, units}: by <c>q</c> (city name) or
        /// the nearest within 100 km of lat/lon; temperatures converted to the asked units (standard, metric, imperial).
        /// </summary>
        static JsonObject Weather(HttpContext ctx, Store store)
        {
            // No appid is asked for and any request gets an answer, where OpenWeatherMap returns
            // 401 without a valid API key.
            var all = store.StubList("weather");
            JsonObject hit = null;
            var q = Api.Q(ctx, "q");
            if (!string.IsNullOrWhiteSpace(q))
            {
                // Only the part of q before the first comma is matched, whole and ignoring case,
                // so state and country codes change nothing, where OpenWeatherMap uses them to
                // choose among cities of one name.
                var city = q.Split(',')[0].Trim();
                hit = all.FirstOrDefault(w => string.Equals(J.Str(w, "name"), city, StringComparison.OrdinalIgnoreCase));
            }
            else if (double.TryParse(Api.Q(ctx, "lat"), NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                  && double.TryParse(Api.Q(ctx, "lon"), NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
            {
                // Coordinates find only the nearest stored city within 100 km and otherwise the
                // 404 below, where OpenWeatherMap answers for any valid coordinates.
                hit = all.Select(w => (W: w, At: Location(w))).Where(x => x.At.HasValue)
                    .Select(x => (x.W, M: Distance(lat, lon, x.At.Value.Lat, x.At.Value.Lng))).Where(x => x.M <= 100000)
                    .OrderBy(x => x.M).Select(x => x.W).FirstOrDefault();
            }
            if (hit == null) return null;
            var from = (J.Str(hit, "units") ?? "imperial").ToLowerInvariant();
            var to = (Api.Q(ctx, "units") ?? "standard").ToLowerInvariant();
            if (J.Get(hit, "main") is JsonObject main)
                foreach (var f in new[] { "temp", "feels_like", "temp_min", "temp_max" })
                {
                    var v = J.Double(J.Get(main, f));
                    // Only these four temperatures are converted; wind speed keeps its stored
                    // value, where OpenWeatherMap gives it in miles per hour for imperial.
                    if (v.HasValue) J.Set(main, f, Math.Round(Convert(v.Value, from, to), 2));
                }
            // The units field is written into the answer, a field OpenWeatherMap's own responses
            // do not carry.
            J.Set(hit, "units", to);
            if (J.Get(hit, "cod") == null) hit["cod"] = 200;
            return hit;
        }

        static double Convert(double t, string from, string to)
        {
            double kelvin = from == "metric" ? t + 273.15 : from == "standard" ? t : (t - 32) * 5 / 9 + 273.15;
            return to == "metric" ? kelvin - 273.15 : to == "imperial" ? (kelvin - 273.15) * 9 / 5 + 32 : kelvin;
        }
    }
}
