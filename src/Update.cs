using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telegram.Bot;
using Telegram.Bot.Args;
using Telegram.Bot.Types;

namespace TelegramAPI
{
    public class Update
    {
        Message DeactiveMessage;
        TelegramBotClient bot;
        User disabledFrom;

        public void JumpNew(TelegramBotClient bot, MessageEventArgs e)
        {
            bot.SendTextMessageAsync(e.Message.Chat.Id, "Aggiornamento completato!\nAvvio dei servizi principali in corso...");
            Bot instance = new Bot();
            instance.Start(e);
        }

        public void Refresh(TelegramBotClient bot, MessageEventArgs e)
        {
            bot.SendTextMessageAsync(e.Message.Chat.Id, "Riavvio del bot completato!\nAvvio dei servizi principali in corso...");
            Bot instance = new Bot();
            instance.Start(e, false);
        }

        public async void Deactive(MessageEventArgs e, TelegramBotClient bot)
        {
            this.bot = new TelegramBotClient("YOUR_BOT_TOKEN");
            disabledFrom = e.Message.From;
            DeactiveMessage = await this.bot.SendTextMessageAsync(e.Message.Chat.Id, "Il bot è stato disattivato da @" + e.Message.From.Username + ", chiedi ad un admin di riattivarlo");
            
            try
            {
                await this.bot.PinChatMessageAsync(e.Message.Chat.Id, DeactiveMessage.MessageId);
            }
            catch(Exception ex)
            {
                await this.bot.SendTextMessageAsync(e.Message.Chat.Id, "Non è stato possibile pinnare il messaggio, controlla i permessi!\n\ninfo " + ex.Message);
            }
            
            this.bot.OnMessage -= Bot.OnMessage;
            this.bot.OnMessage += Bot_OnMessage;
            this.bot.StartReceiving();
        }

        public void Deactive(TelegramBotClient bot)
        {
            this.bot = new TelegramBotClient("YOUR_BOT_TOKEN");
            this.bot.OnMessage -= Bot.OnMessage;
            this.bot.StopReceiving();
            throw new Exception("Bot execution stopped");
        }

        private void Bot_OnMessage(object sender, MessageEventArgs e)
        {
            if (e.Message.Text == null) return;
            if (e.Message.Text.StartsWith("/"))
            {
                if (e.Message.Text != "/avvia")
                {
                    bot.SendTextMessageAsync(e.Message.Chat.Id, "Mi disp, questo bot è stato disattivato da @" + disabledFrom.Username + ", chiedi ad uno degli admin di riattivarlo");
                    return;
                }
                else
                {
                    bool admin = false;
                    var readAllLines = File.ReadAllLines(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\StockGalmelinBot\\ASSETS\\lists\\ADMINS.txt");
                    List<string> admins = new List<string>();
                    admins.AddRange(readAllLines);
                    if (admins.Contains(e.Message.From.Username))
                        admin = true;

                    if (admin)
                    {
                        bot.OnMessage -= Bot_OnMessage;
                        bot.StopReceiving();
                        bot.OnMessage -= Bot_OnMessage;
                        bot.UnpinChatMessageAsync(DeactiveMessage.Chat.Id);
                        bot.SendTextMessageAsync(e.Message.Chat.Id, "Avvio dei servizi principali in corso...");
                        bot = null;
                        Bot instance = new Bot();
                        instance.Start(e, false);
                        return;
                    }
                    else
                    {
                        bot.SendTextMessageAsync(e.Message.Chat.Id, "Mi disp, questo bot è stato disattivato da @" + disabledFrom.Username + " e tu non hai il permesso di riavviarlo...\nMANNAGGIA!");
                        return;
                    }
                    
                }
            }
        }
    }
}
