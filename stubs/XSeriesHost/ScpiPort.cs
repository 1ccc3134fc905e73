// Stand-in for the X-Series analyzer's SCPI remote port: TCP on 127.0.0.1, port XSA_SCPI_PORT (default 5025).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Keysight.Ccl.Api.UI.Scpi;

namespace Agilent.SA.NBuild.Remote
{
    /// Takes one command a line and answers a query with one line; each line runs on the UI thread.
    internal class ScpiPort
    {
        private readonly Control m_uiThread;
        private readonly ScpiTree m_tree;
        private readonly TcpListener m_listener;

        public ScpiPort(Control uiThread, ScpiTree tree)
        {
            m_uiThread = uiThread;
            m_tree = tree;
            int port = int.Parse(Environment.GetEnvironmentVariable("XSA_SCPI_PORT") ?? "5025");
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Console.WriteLine("SCPI port: 127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Close() { m_listener.Stop(); }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // the port was closed
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
            {
                string line;
                while ((line = ReadLine(reader)) != null)
                {
                    string command = line;
                    try
                    {
                        string reply = (string)m_uiThread.Invoke(new Func<string>(() => m_tree.Execute(command)));
                        if (reply != null)
                            writer.WriteLine(reply);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("SCPI: " + e.Message);
                        return;
                    }
                }
            }
        }

        /// The client's next line; null when it has closed or reset the connection.
        private static string ReadLine(StreamReader reader)
        {
            try
            {
                return reader.ReadLine();
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
