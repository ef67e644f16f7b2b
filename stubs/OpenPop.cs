// Stand-in for OpenPop.NET (not served by any registry here): Pop3Client hands on to MailKit's
// Pop3Client and throws OpenPop's exceptions where MailKit fails that way; Message wraps MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using MailKit.Security;
using OpenPop.Pop3.Exceptions;

namespace OpenPop.Pop3
{
    /// <summary>
    /// This client only connects, logs in and disconnects, while OpenPop's Pop3Client also counts,
    /// fetches and deletes messages.
    /// </summary>
    public class Pop3Client : IDisposable
    {
        private readonly MailKit.Net.Pop3.Pop3Client client = new MailKit.Net.Pop3.Pop3Client();

        public void Connect(string hostname, int port, bool useSsl)
        {
            PopErrors.Connect(client, hostname, port, useSsl);
        }

        public void Authenticate(string username, string password)
        {
            PopErrors.Authenticate(client, username, password);
        }

        public void Disconnect()
        {
            if (client.IsConnected) client.Disconnect(true);
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    /// <summary>MailKit's connect and login, with its failures turned into OpenPop's exceptions.</summary>
    internal static class PopErrors
    {
        internal static void Connect(MailKit.Net.Pop3.Pop3Client client, string hostname, int port, bool useSsl)
        {
            try
            {
                client.Connect(hostname, port, useSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            }
            catch (SocketException e)
            {
                throw new PopServerNotFoundException("The server could not be reached", e);
            }
        }

        internal static void Authenticate(MailKit.Net.Pop3.Pop3Client client, string username, string password)
        {
            try
            {
                client.Authenticate(username, password);
            }
            catch (Exception e) when (e is AuthenticationException || e is MailKit.Net.Pop3.Pop3CommandException)
            {
                if (e.Message.Contains("[IN-USE]")) throw new PopServerLockedException(e.Message, e);
                if (e.Message.Contains("[LOGIN-DELAY]")) throw new LoginDelayException(e.Message, e);
                throw new InvalidLoginException(e.Message, e);
            }
        }
    }
}

namespace OpenPop.Pop3.Exceptions
{
    public class PopClientException : Exception
    {
        public PopClientException(string message, Exception inner) : base(message, inner) { }
    }

    public class InvalidLoginException : PopClientException
    {
        public InvalidLoginException(string message, Exception inner) : base(message, inner) { }
    }

    public class PopServerNotFoundException : PopClientException
    {
        public PopServerNotFoundException(string message, Exception inner) : base(message, inner) { }
    }

    public class PopServerLockedException : PopClientException
    {
        public PopServerLockedException(string message, Exception inner) : base(message, inner) { }
    }

    public class LoginDelayException : PopClientException
    {
        public LoginDelayException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace OpenPop.Mime
{
    public class MessagePart
    {
        /// <summary>
        /// Only the file name is kept, whereas OpenPop's MessagePart also carries the part's body,
        /// content type and headers.
        /// </summary>
        internal MessagePart(MimeKit.MimeEntity entity) { FileName = (entity as MimeKit.MimePart)?.FileName; }

        public string FileName { get; }
    }

    public class Message
    {
        private readonly MimeKit.MimeMessage message;

        public Message(byte[] rawMessageContent)
        {
            message = MimeKit.MimeMessage.Load(new MemoryStream(rawMessageContent));
            Headers = new Header.MessageHeader(message);
        }

        public Header.MessageHeader Headers { get; }

        public List<MessagePart> FindAllAttachments()
        {
            return message.Attachments.Select(a => new MessagePart(a)).ToList();
        }
    }
}

namespace OpenPop.Mime.Header
{
    public class RfcMailAddress
    {
        internal RfcMailAddress(MimeKit.MailboxAddress address)
        {
            Address = address?.Address ?? "";
            DisplayName = address?.Name ?? "";
        }

        public string Address { get; }

        public string DisplayName { get; }

        public override string ToString()
        {
            return DisplayName.Length > 0 ? DisplayName + " <" + Address + ">" : Address;
        }
    }

    public class MessageHeader
    {
        internal MessageHeader(MimeKit.MimeMessage message)
        {
            Subject = message.Subject ?? "";
            From = new RfcMailAddress(message.From.Mailboxes.FirstOrDefault());
            To = message.To.Mailboxes.Select(m => new RfcMailAddress(m)).ToList();
        }

        public string Subject { get; }

        public RfcMailAddress From { get; }

        public List<RfcMailAddress> To { get; }
    }
}
