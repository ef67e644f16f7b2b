// Stand-in for EAGetMail (not served by any registry here): a POP3 client handing on to
// MailKit's Pop3Client and MimeKit. Its licence-key argument is not examined.
using System;
using System.IO;
using System.Linq;
using OpenPop.Pop3;

namespace EAGetMail
{
    public enum ServerProtocol { Pop3, Imap4, ExchangeEWS }

    public class MailServer
    {
        public MailServer(string server, string user, string password, ServerProtocol protocol)
        {
            Server = server;
            User = user;
            Password = password;
            Protocol = protocol;
            Port = 110;
        }

        public string Server { get; }

        public string User { get; }

        public string Password { get; }

        public ServerProtocol Protocol { get; }

        public bool SSLConnection { get; set; }

        public int Port { get; set; }
    }

    public class MailInfo
    {
        internal MailInfo(int index) { Index = index; }

        public int Index { get; }
    }

    public class Attachment
    {
        private readonly MimeKit.MimePart part;

        internal Attachment(MimeKit.MimePart part) { this.part = part; }

        public string Name
        {
            get { return part.FileName ?? ""; }
        }

        public void SaveAs(string fileName, bool overwrite)
        {
            using (FileStream fs = new FileStream(fileName, overwrite ? FileMode.Create : FileMode.CreateNew))
            {
                part.Content.DecodeTo(fs);
            }
        }
    }

    public class Mail
    {
        internal Mail(MimeKit.MimeMessage message)
        {
            Subject = message.Subject ?? "";
            SentDate = message.Date.LocalDateTime;
            Attachments = message.Attachments.OfType<MimeKit.MimePart>().Select(p => new Attachment(p)).ToArray();
        }

        public string Subject { get; }

        public DateTime SentDate { get; }

        public Attachment[] Attachments { get; }
    }

    public class MailClient
    {
        private readonly MailKit.Net.Pop3.Pop3Client client = new MailKit.Net.Pop3.Pop3Client();

        public MailClient(string licenseCode)
        {
        }

        public void Connect(MailServer server)
        {
            // EAGetMail also connects over IMAP4 and Exchange Web Services, but this stub serves
            // POP3 only and throws for the other protocols.
            if (server.Protocol != ServerProtocol.Pop3) throw new NotSupportedException("Only POP3 is served here");
            PopErrors.Connect(client, server.Server, server.Port, server.SSLConnection);
            PopErrors.Authenticate(client, server.User, server.Password);
        }

        public MailInfo[] GetMailInfos()
        {
            return Enumerable.Range(0, client.Count).Select(i => new MailInfo(i)).ToArray();
        }

        public Mail GetMail(MailInfo info)
        {
            return new Mail(client.GetMessage(info.Index));
        }

        /// <summary>Marks the mail; the server deletes it at Quit.</summary>
        public void Delete(MailInfo info)
        {
            client.DeleteMessage(info.Index);
        }

        public void Quit()
        {
            client.Disconnect(true);
        }
    }
}
