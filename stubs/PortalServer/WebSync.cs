// Replacement for the WebSync server the video SDK (FM IceLink/WebSync) meets through (a stand-in): the relay /websync,
// a WebSocket per participant. No media: it only tells the peers of a meeting who joins and who leaves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PortalServer
{
    /// <summary>
    /// The client sends <c>{type:"join"|"leave", sessionId, name}</c>; the others of that session get
    /// <c>{type:"peerJoined"|"peerLeft", name}</c>, and one who joins is told of those already there. A socket that closes leaves.
    /// </summary>
    public static class WebSync
    {
        sealed class Peer
        {
            public WebSocket Socket;
            public string Session, Name;
            public readonly SemaphoreSlim Sending = new SemaphoreSlim(1);
        }

        static readonly object gate = new object();

        public static void Map(WebApplication app)
        {
            var peers = new List<Peer>();
            app.UseWebSockets();
            app.Map("/websync", async ctx =>
            {
                if (!ctx.WebSockets.IsWebSocketRequest) { ctx.Response.StatusCode = 400; return; }
                var me = new Peer { Socket = await ctx.WebSockets.AcceptWebSocketAsync() };
                var buffer = new byte[4096];
                try
                {
                    while (true)
                    {
                        var text = new StringBuilder();
                        WebSocketReceiveResult got;
                        do
                        {
                            got = await me.Socket.ReceiveAsync(buffer, CancellationToken.None);
                            text.Append(Encoding.UTF8.GetString(buffer, 0, got.Count));
                        } while (!got.EndOfMessage);
                        if (got.MessageType == WebSocketMessageType.Close) break;
                        using var message = JsonDocument.Parse(text.ToString());
                        var type = message.RootElement.GetProperty("type").GetString();
                        if (type == "join" && me.Session == null)
                        {
                            me.Session = message.RootElement.GetProperty("sessionId").GetString() ?? "";
                            me.Name = message.RootElement.GetProperty("name").GetString();
                            List<Peer> there;
                            lock (gate) { there = peers.Where(p => p.Session == me.Session).ToList(); peers.Add(me); }
                            foreach (var p in there)
                            {
                                await Tell(p, "peerJoined", me.Name);
                                await Tell(me, "peerJoined", p.Name);
                            }
                        }
                        else if (type == "leave")
                            await Leave(peers, me);
                    }
                }
                catch (WebSocketException) { }
                await Leave(peers, me);
                if (me.Socket.State == WebSocketState.CloseReceived)
                    await me.Socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            });
        }

        static async Task Leave(List<Peer> peers, Peer me)
        {
            List<Peer> others;
            lock (gate)
            {
                if (!peers.Remove(me)) return;
                others = peers.Where(p => p.Session == me.Session).ToList();
            }
            me.Session = null;
            foreach (var p in others)
                await Tell(p, "peerLeft", me.Name);
        }

        static async Task Tell(Peer peer, string type, string name)
        {
            await peer.Sending.WaitAsync();
            try
            {
                if (peer.Socket.State == WebSocketState.Open)
                    await peer.Socket.SendAsync(JsonSerializer.SerializeToUtf8Bytes(new { type, name }), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (WebSocketException) { }
            finally { peer.Sending.Release(); }
        }
    }
}
