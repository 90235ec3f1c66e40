using System;
using Telegram.Bot;
using Telegram.Bot.Args;

namespace TelegramAPI
{
    public class Bot
    {
        static void Main()
        {
            new Bot().Start(null, false);
        }

        public void Start(MessageEventArgs e, bool notify = true)
        {
            TelegramBotClient bot = new TelegramBotClient("YOUR_BOT_TOKEN");
            bot.OnMessage += OnMessage;
            bot.StartReceiving();
            if (notify)
                bot.SendTextMessageAsync(e.Message.Chat.Id, "Servizi principali avviati!");
        }

        public static void OnMessage(object sender, MessageEventArgs e)
        {
            TelegramBotClient bot = (TelegramBotClient)sender;
            Update update = new Update();
            Action job;
            switch (e.Message.Text)
            {
                case "/disattiva": job = () => update.Deactive(e, bot); break;
                case "/riavvia": job = () => update.Refresh(bot, e); break;
                case "/aggiorna": job = () => update.JumpNew(bot, e); break;
                case "/spegni": job = () => update.Deactive(bot); break;
                default: return;
            }
            // Update starts clients of its own: only one may answer.
            bot.StopReceiving();
            job();
        }
    }
}
