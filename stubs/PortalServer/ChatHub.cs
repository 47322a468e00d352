// Replacement for the portal's web API (a stand-in): the SignalR hub /chatHub that ElvoTra.ChatService talks to — groups, notifications and tele-messages, identity from the access_token header.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;

namespace PortalServer
{
    /// <summary>
    /// Who is connected and in which groups. Every connection is put in <c>user:{id}</c> (its patient or provider id) and
    /// in its practice's group (<c>"{PracticeID}"</c>, the group name the app uses for tele-messages); AddToGroup adds
    /// named groups with a ChatGroupMember record.
    /// </summary>
    public sealed class HubState
    {
        readonly object gate = new object();
        readonly Dictionary<string, HashSet<string>> groups = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<(string Conn, string Group), JsonObject> members = new Dictionary<(string, string), JsonObject>();
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        public void Connect(string conn, Session s)
        {
            lock (gate)
            {
                sessions[conn] = s;
                if (s == null) return;
                Join("user:" + s.Id, conn, null);
                if (s.PracticeId > 0) Join(s.PracticeId.ToString(), conn, null);
            }
        }

        public Session SessionOf(string conn) { lock (gate) return sessions.TryGetValue(conn, out var s) ? s : null; }

        public void Join(string group, string conn, JsonObject member)
        {
            lock (gate)
            {
                if (!groups.TryGetValue(group, out var set)) groups[group] = set = new HashSet<string>();
                set.Add(conn);
                if (member != null) members[(conn, group)] = member;
            }
        }

        /// <summary>Takes the connection out of the named groups it joined with AddToGroup; returns (group, member) removed.</summary>
        public List<(string Group, JsonObject Member)> Leave(string conn, bool everything)
        {
            lock (gate)
            {
                var gone = members.Where(kv => kv.Key.Conn == conn).Select(kv => (kv.Key.Group, kv.Value)).ToList();
                foreach (var (g, _) in gone) { members.Remove((conn, g)); groups[g].Remove(conn); }
                if (everything)
                {
                    foreach (var set in groups.Values) set.Remove(conn);
                    sessions.Remove(conn);
                }
                return gone;
            }
        }

        public HashSet<string> Connections(IEnumerable<string> names)
        {
            lock (gate)
            {
                var all = new HashSet<string>();
                foreach (var n in names.Where(n => !string.IsNullOrEmpty(n)))
                    if (groups.TryGetValue(n, out var set)) all.UnionWith(set);
                return all;
            }
        }

        public List<string> AllConnections() { lock (gate) return sessions.Keys.ToList(); }

        /// <summary>Members recorded by AddToGroup (copies); all groups when <paramref name="group"/> is null.</summary>
        public List<JsonObject> Members(string group)
        {
            lock (gate)
                return members.Where(kv => group == null || string.Equals(kv.Key.Group, group, StringComparison.OrdinalIgnoreCase))
                    .Select(kv => (JsonObject)kv.Value.DeepClone()).ToList();
        }
    }

    public sealed class ChatHub : Hub
    {
        readonly Store store;
        readonly HubState state;

        public ChatHub(Store store, HubState state)
        {
            this.store = store;
            this.state = state;
        }

        public static string NormExt(string ext)
        {
            var e = Store.SafeName(ext).TrimStart('.').ToLowerInvariant();
            return e.Length == 0 ? "" : "." + e;
        }

        public static string FileKey(string messageId, string ext) =>
            "chat/" + Store.SafeName(Guid.TryParse(messageId, out var g) ? g.ToString() : messageId) + NormExt(ext);

        public override Task OnConnectedAsync()
        {
            state.Connect(Context.ConnectionId, store.Caller(Context.GetHttpContext()));
            return base.OnConnectedAsync();
        }

        public override async Task OnDisconnectedAsync(Exception exception)
        {
            foreach (var (group, member) in state.Leave(Context.ConnectionId, true))
                await Clients.Clients(state.Connections(new[] { group }).ToList()).SendAsync("LeftChatRoom", J.Text(member));
            await base.OnDisconnectedAsync(exception);
        }

        Session Me => state.SessionOf(Context.ConnectionId);

        /// <summary>Argument: a string, the Newtonsoft JSON of ChatGroupMember (groupname, uerid, providerid …).</summary>
        public async Task AddToGroup(string json)
        {
            if (!(J.Parse(json) is JsonObject member)) return;
            var group = J.Str(member, "groupname");
            if (string.IsNullOrEmpty(group)) return;
            J.Set(member, "connectionid", Context.ConnectionId);
            J.Set(member, "connectiondatetime", DateTime.UtcNow.ToString("o"));
            var me = Me;
            if (me != null)
            {
                if (string.IsNullOrEmpty(J.Str(member, "uerid"))) J.Set(member, "uerid", me.Id.ToString());
                if (string.IsNullOrEmpty(J.Str(member, "username"))) J.Set(member, "username", me.UserName);
            }
            state.Join(group, Context.ConnectionId, member);
            await Clients.Clients(state.Connections(new[] { group }).ToList()).SendAsync("JoinedChatRoom", J.Text(member));
        }

        /// <summary>Argument: a ChatGroupMember object (System.Text.Json, camelCase: <c>connectionID</c>); a JSON string is accepted too.</summary>
        public async Task RemoveFromGroup(JsonElement arg)
        {
            var obj = arg.ValueKind == JsonValueKind.String ? J.Parse(arg.GetString()) as JsonObject : JsonNode.Parse(arg.GetRawText()) as JsonObject;
            var conn = J.Str(obj, "connectionID");
            if (string.IsNullOrEmpty(conn)) conn = Context.ConnectionId;
            foreach (var (group, member) in state.Leave(conn, false))
            {
                var to = state.Connections(new[] { group });
                to.Add(Context.ConnectionId);
                await Clients.Clients(to.ToList()).SendAsync("LeftChatRoom", J.Text(member));
            }
        }

        /// <summary>
        /// Argument: a string, the Newtonsoft JSON of Notification. Stored in Notifications (NotificationID assigned) and sent
        /// as <c>RecieveNotification(string)</c> to the practice group, the provider, the requester and the patient it names
        /// (to everyone when none of them is connected).
        /// </summary>
        public async Task GeneratNotification(string json)
        {
            if (!(J.Parse(json) is JsonObject n)) return;
            if (J.Long(n, "NotificationID") < 0) J.Set(n, "NotificationID", 0);
            if (string.IsNullOrEmpty(J.Str(n, "connectionid"))) J.Set(n, "connectionid", Context.ConnectionId);
            var stored = store.Insert("Notifications", n);
            var to = state.Connections(new[]
            {
                J.Long(stored, "practiceID") > 0 ? J.Long(stored, "practiceID").ToString() : null,
                J.Long(stored, "providerID") > 0 ? "user:" + J.Long(stored, "providerID") : null,
                J.Long(stored, "requestBy") > 0 ? "user:" + J.Long(stored, "requestBy") : null,
                J.Long(stored, "patientID") > 0 ? "user:" + J.Long(stored, "patientID") : null,
            });
            var targets = to.Count > 0 ? to.ToList() : state.AllConnections();
            await Clients.Clients(targets).SendAsync("RecieveNotification", J.Text(stored));
        }

        /// <summary>Arguments: group name and a ChatMessage object; relayed as <c>ReceiveGroupMessage(ChatMessage)</c>.</summary>
        public async Task SendMessageToGroup(string group, JsonElement message)
        {
            await Clients.Clients(state.Connections(new[] { group }).ToList()).SendAsync("ReceiveGroupMessage", message);
        }

        /// <summary>
        /// Arguments: a string (Newtonsoft JSON of TeleMessenger) and the group (the room's PracticeID). Stored in
        /// TeleMessengers (upsert by messageid, <c>mid</c> assigned; mediatype "Deleted" marks the stored one deleted), then
        /// sent as <c>ReceiveTeleMessage(string)</c> to the group, the receiver, the sender's other connections and the caller.
        /// </summary>
        public async Task SendTeleMessage(string json, string groupId)
        {
            if (!(J.Parse(json) is JsonObject m)) return;
            var id = J.Str(m, "messageid");
            if (!Guid.TryParse(id, out var g) || g == Guid.Empty) J.Set(m, "messageid", id = Guid.NewGuid().ToString());
            var existing = store.Get("TeleMessengers", id);
            JsonObject stored;
            if (existing != null && string.Equals(J.Str(m, "mediatype"), "Deleted", StringComparison.OrdinalIgnoreCase))
                stored = store.Update("TeleMessengers", x => J.Matches(J.Get(x, "messageid"), id), x => J.Set(x, "mediatype", "Deleted"));
            else
            {
                if (existing != null) J.Set(m, "mid", J.Long(existing, "mid"));
                stored = store.Upsert("TeleMessengers", id, m);
            }

            var to = state.Connections(new[]
            {
                groupId,
                "user:" + J.Long(stored, "receiverid"),
                "user:" + J.Long(stored, "senderid"),
            });
            to.Add(Context.ConnectionId);
            await Clients.Clients(to.ToList()).SendAsync("ReceiveTeleMessage", J.Text(stored));
        }

        /// <summary>Argument: group name; answers the caller with one <c>JoinedChatRoom(string)</c> per member of that group.</summary>
        public async Task SendMessageGroup(string group)
        {
            foreach (var member in state.Members(group))
                await Clients.Caller.SendAsync("JoinedChatRoom", J.Text(member));
        }
    }
}
