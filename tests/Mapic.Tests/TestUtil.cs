using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

// Windows Forms under Mono wants one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mapic.Tests
{
    /// <summary>Reaches the private members that the program's own handlers use.</summary>
    static class Priv
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, All).Invoke(o, args);
        }

        public static object Call(Type t, object o, string name, params object[] args)
        {
            return t.GetMethod(name, All).Invoke(o, args);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }
    }

    /// <summary>The stand-in web services, hosted on a free loopback port with the default proxy pointed at it.</summary>
    public sealed class StandIn : IDisposable
    {
        readonly WebServices.Server server;
        readonly string accounts = Path.GetTempFileName();

        public StandIn()
        {
            File.WriteAllText(accounts, "mapic mapicpass\n");
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            server = new WebServices.Server(port, accounts);
            server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            // https goes through the stand-in's tunnel, whose certificate is trusted here by its hash.
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, cert, chain, errors) => cert.GetCertHashString() == server.Certificate.GetCertHashString();
        }

        public static byte[] Get(string url)
        {
            using (WebClient wc = new WebClient())
            {
                return wc.DownloadData(url);
            }
        }

        public void Dispose()
        {
            server.Stop();
            File.Delete(accounts);
        }
    }
}
