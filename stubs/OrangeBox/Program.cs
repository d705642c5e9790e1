// Stand-in for the OrangeBox, the shop server that receives the workstations' events (it can't be had here).
// Usage: mono OrangeBox.exe <url on localhost> <clientKey>
// Each POSTed BoxMessage whose ClientKey is <clientKey> is kept (a line on the console and in OrangeBox.messages.log
// beside the exe: operation type and body) and answered with an empty ReturnObject; any other gets a ReturnObject
// whose Message says why it was refused.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Orange.AutoUpdater;

namespace OrangeBox
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Uso: OrangeBox.exe <url> <clientKey>");
                return -1;
            }

            var clientKey = args[1];
            var messagesFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OrangeBox.messages.log");
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0].EndsWith("/") ? args[0] : args[0] + "/");
            listener.Start();
            Console.WriteLine("OrangeBox in ascolto su " + args[0]);

            while (true)
            {
                var context = listener.GetContext();
                var answer = new ReturnObject();
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                    {
                        body = reader.ReadToEnd();
                    }

                    var message = JsonConvert.DeserializeObject<BoxMessage>(body);
                    if (message == null)
                    {
                        answer.Message = "Messaggio vuoto";
                    }
                    else if (message.ClientKey != clientKey)
                    {
                        answer.Message = "ClientKey non riconosciuta: " + message.ClientKey;
                    }
                    else
                    {
                        var line = message.OperationType + " " + message.MessageBody;
                        Console.WriteLine(line);
                        File.AppendAllText(messagesFile, line + Environment.NewLine);
                    }
                }
                catch (Exception ex)
                {
                    answer.Message = "Messaggio non leggibile: " + ex.Message;
                }

                if (answer.Message != null)
                {
                    Console.WriteLine("Rifiutato: " + answer.Message);
                }

                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
