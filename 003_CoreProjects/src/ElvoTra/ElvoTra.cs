using ElvoTra.EventHandlers;
using Microsoft.AppCenter.Crashes;
using Microsoft.AspNetCore.Http.Connections.Client;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ElvoTra
{
    public class ChatService
    {
        public event EventHandler<MessageEventArgs> OnReceivedMessage;
        public event EventHandler<TeleMessageEventArgs> OnReceivedTeleMessage;


        public event EventHandler<GroupListMessageEventArgs> OnEnteredOrExited;

        public event EventHandler<SingleMessageEventArgs> OnConnectionClosed;
        public event EventHandler<SingleMessageEventArgs> OnReConnected;
        public event EventHandler<NotificationArgs> OnRecieveNotification;

        private bool IsConnected
        {
            get;
            set;
        }
        public void Init(string Token, string url)
        {
            try
            {
#if DEBUG


                hubConnection = new HubConnectionBuilder()
                             .WithUrl(url + "/chatHub", options =>
                             {

                                 options.Headers.Add("access_token", Token);//add token to request header


                             }).WithAutomaticReconnect().Build();


 


#else
    hubConnection = new HubConnectionBuilder()
                 .WithUrl(url + "/chatHub", options =>
                 {
                     options.Headers.Add("access_token", Token);//add token to request header
                 }).WithAutomaticReconnect().Build();

#endif
                hubConnection.Reconnected += HubConnection_Reconnected;
                hubConnection.Closed += async (error) =>
                {
                    OnConnectionClosed?.Invoke(this, new SingleMessageEventArgs("Connection closed..."));
                    IsConnected = false;
                    await Task.Delay(random.Next(0, 5) * 1000);
                    try
                    {
                        await ConnectAsync();
                    }
                    catch (Exception)
                    {
                    }
                };
                hubConnection.On<string>("RecieveNotification", (param) =>
                {
                    var newMessage = JsonConvert.DeserializeObject<Notification>(param);
                    OnRecieveNotification?.Invoke(this, new NotificationArgs(newMessage));
                });
                hubConnection.On<ChatMessage>("ReceiveGroupMessage", (message) =>
                {
                    OnReceivedMessage?.Invoke(this, new MessageEventArgs(message));
                });
                hubConnection.On<string>("JoinedChatRoom", (param) =>
                {
                    var chatGroupMember = JsonConvert.DeserializeObject<ChatGroupMember>(param);
                    OnEnteredOrExited?.Invoke(this, new GroupListMessageEventArgs(chatGroupMember));

                });
                hubConnection.On<string>("LeftChatRoom", (param) =>
                {
                    var chatGroupMember = JsonConvert.DeserializeObject<ChatGroupMember>(param);
                    OnEnteredOrExited?.Invoke(this, new GroupListMessageEventArgs(chatGroupMember));
                });
                hubConnection.On<string>("ReceiveTeleMessage", (param) =>
                {
                    var teleMessenger = JsonConvert.DeserializeObject<TeleMessenger>(param);
                    OnReceivedTeleMessage?.Invoke(this, new TeleMessageEventArgs(teleMessenger));
                });
            }
            catch (Exception)
            {
            }
        }

        private Task HubConnection_Reconnected(string arg)
        {
            OnReConnected?.Invoke(this, new SingleMessageEventArgs(arg));
            return Task.FromResult(arg);
        }

        public async Task ConnectAsync()
        {


            if (IsConnected)
                return;
            try
            {
                await hubConnection.StartAsync();
                IsConnected = true;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public async Task DisconnectAsync()
        {
            if (!IsConnected)
                return;
            try
            {
                await hubConnection.DisposeAsync();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            ActiveChannels.Clear();
            IsConnected = false;
        }

        public async Task LeaveChannelAsync(string group, string userName, string ConnectionID)
        {
            if (!IsConnected || !ActiveChannels.ContainsKey(group))
                return;

            await hubConnection.InvokeAsync("RemoveFromGroup", new ChatGroupMember { ConnectionID = ConnectionID });
            ActiveChannels.Remove(group);
        }

        public async Task JoinChannelAsync(ChatGroupMember chatGroupMember)
        {

            try
            {


                if (!IsConnected)
                    return;
                IsGroupChat = true;
                await hubConnection.InvokeAsync("AddToGroup", JsonConvert.SerializeObject(chatGroupMember));
                ActiveChannels[chatGroupMember.GroupName] = chatGroupMember.UserName;


            }
            catch (Exception)
            {

            }
        }

        public async Task SendNotificationAsync(Notification notification)
        {

            if (!IsConnected)
                return;
            await hubConnection.InvokeAsync("GeneratNotification", JsonConvert.SerializeObject(notification));
            IsGroupChat = true;


        }
        public bool IsGroupChat
        {
            get;set;
        }

        public HubConnection hubConnection { get; set; }

        public async Task SendSendMessageToGroupAsync(string group, ChatMessage chatMessage)
        {
            if (!IsConnected)
                throw new InvalidOperationException("Not connected");
            await hubConnection.InvokeAsync("SendMessageToGroup", group, chatMessage);
        }
        public async Task SendTeleMessageAsync(TeleMessenger chatTeleMessenger, string GroupID)
        {
            if (!IsConnected)
                return;
            await hubConnection.InvokeAsync("SendTeleMessage", JsonConvert.SerializeObject( chatTeleMessenger), GroupID);
        }
        public async Task GetGroupMembersAsync(string group)
        {
            if (!IsConnected)
                throw new InvalidOperationException("Not connected");
            await hubConnection.InvokeAsync("SendMessageGroup", group);
        }

        private Dictionary<string, string> ActiveChannels { get; } = new Dictionary<string, string>();
        private Random random = new Random();
    }
}
