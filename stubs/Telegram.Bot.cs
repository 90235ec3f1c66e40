// Stand-in for Telegram and its Bot API client (Telegram.Bot 15), with only the members the bot calls.
// The chat is read from standard input and what the bot does is written to standard output.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Telegram.Bot.Args;
using Telegram.Bot.Types;

namespace Telegram.Bot
{
    public class TelegramBotClient
    {
        static readonly List<TelegramBotClient> receiving = new List<TelegramBotClient>();
        static Thread reader;
        static int lastMessageId;

        public event EventHandler<MessageEventArgs> OnMessage;

        public TelegramBotClient(string token) { }

        public void StartReceiving()
        {
            receiving.Add(this);
            if (reader == null)
            {
                reader = new Thread(Read);
                reader.Start();
            }
        }

        public void StopReceiving()
        {
            receiving.Remove(this);
        }

        public Task<Message> SendTextMessageAsync(long chatId, string text)
        {
            Console.WriteLine(chatId + ": " + text);
            return Task.FromResult(NewMessage(chatId, null, text));
        }

        public Task PinChatMessageAsync(long chatId, int messageId)
        {
            Console.WriteLine(chatId + ": pinned " + messageId);
            return Task.CompletedTask;
        }

        public Task UnpinChatMessageAsync(long chatId)
        {
            Console.WriteLine(chatId + ": unpinned");
            return Task.CompletedTask;
        }

        static Message NewMessage(long chatId, string username, string text)
        {
            return new Message { MessageId = ++lastMessageId, Chat = new Chat { Id = chatId }, From = new User { Username = username }, Text = text };
        }

        static void Read()
        {
            string line;
            while (receiving.Count > 0 && (line = Console.ReadLine()) != null)
            {
                string[] parts = line.Split(new[] { ' ' }, 3);
                long chatId;
                if (parts.Length < 2 || !long.TryParse(parts[0], out chatId) || parts[1] == "") continue;
                MessageEventArgs e = new MessageEventArgs { Message = NewMessage(chatId, parts[1], parts.Length > 2 ? parts[2] : null) };
                foreach (TelegramBotClient client in receiving.ToArray())
                {
                    try
                    {
                        client.OnMessage?.Invoke(client, e);
                    }
                    catch (Exception ex)
                    {
                        client.StopReceiving();
                        Console.Error.WriteLine(ex.Message);
                    }
                }
            }
        }
    }
}

namespace Telegram.Bot.Args
{
    public class MessageEventArgs : EventArgs
    {
        public Message Message;
    }
}

namespace Telegram.Bot.Types
{
    public class Message
    {
        public int MessageId;
        public Chat Chat;
        public User From;
        public string Text;
    }

    public class Chat
    {
        public long Id;
    }

    public class User
    {
        public string Username;
    }
}
