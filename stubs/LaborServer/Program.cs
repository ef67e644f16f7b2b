// Stand-in for the lab's file server, which can't be had here. It speaks the protocol that
// Berechnungen.GetFromServer speaks (BinaryWriter/BinaryReader strings over TCP), on 127.0.0.1:
//   "Hello" -> "OK"; "HANDSHAKE-TOKEN;cmNr;kNr" -> "OK" for its pair, "-6" for any other;
//   then "GetNewKey" -> a new cmNr, accepted from then on in place of the old one,
//   or "GetFiles" -> Int32 count, and after the client's "OK" each file as name, Int32 size and
//   bytes, each acknowledged with "OK"; a sent file is moved into the folder "gesendet".
// Start: mono LaborServer.exe PORT CMNR KNR FOLDER
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LaborServer
{
    public class Server : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string kNr;
        private readonly string folder;
        private readonly Thread thread;

        public Server(int port, string cmNr, string kNr, string folder)
        {
            CmNr = cmNr;
            this.kNr = kNr;
            this.folder = folder;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>The cmNr it accepts now.</summary>
        public string CmNr { get; private set; }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                try
                {
                    using (client)
                    using (NetworkStream stream = client.GetStream())
                    using (BinaryReader br = new BinaryReader(stream))
                    using (BinaryWriter bw = new BinaryWriter(stream))
                    {
                        Talk(br, bw);
                    }
                }
                catch (IOException e)
                {
                    Console.WriteLine("connection ended: " + e.Message);
                }
            }
        }

        private void Talk(BinaryReader br, BinaryWriter bw)
        {
            if (br.ReadString() != "Hello") return;
            bw.Write("OK");
            string[] token = br.ReadString().Split(';');
            if (token.Length != 3 || token[0] != "HANDSHAKE-TOKEN" || token[1] != CmNr || token[2] != kNr)
            {
                bw.Write("-6");
                return;
            }
            bw.Write("OK");
            string command = br.ReadString();
            if (command == "GetNewKey")
            {
                CmNr = new Random().Next(100000, 1000000).ToString();
                bw.Write(CmNr);
                Console.WriteLine("new cmNr: " + CmNr);
            }
            else if (command == "GetFiles")
            {
                string[] files = Directory.GetFiles(folder);
                bw.Write(files.Length);
                if (files.Length == 0 || br.ReadString() != "OK") return;
                string sent = Path.Combine(folder, "gesendet");
                Directory.CreateDirectory(sent);
                foreach (string file in files)
                {
                    byte[] data = File.ReadAllBytes(file);
                    bw.Write(Path.GetFileName(file));
                    bw.Write(data.Length);
                    bw.Write(data);
                    if (br.ReadString() != "OK") return;
                    File.Move(file, Path.Combine(sent, Path.GetFileName(file)));
                    Console.WriteLine("sent: " + Path.GetFileName(file));
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("usage: LaborServer.exe PORT CMNR KNR FOLDER");
                return;
            }
            using (new Server(int.Parse(args[0]), args[1], args[2], args[3]))
            {
                Console.WriteLine("listening on 127.0.0.1:" + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
