using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the real server (Server.exe under mono) fresh for each test on UDP port 9050 and
/// stops it after; the other players are plain UdpClients on loopback.
/// </summary>
public class Game : IDisposable
{
    readonly Process server;

    public Game()
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server.exe");
        server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
        server.BeginOutputReadLine();
        // A guesser with nobody in is denied: the first answer tells that the server listens.
        for (int i = 0; i < 100; i++)
        {
            using (UdpClient probe = Player())
            {
                Send(probe, "join-guesser");
                if (Receive(probe, 100) == "denied") return;
            }
            Thread.Sleep(100);
        }
        throw new Exception("the server did not answer");
    }

    public virtual void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }

    public static UdpClient Player()
    {
        return new UdpClient("127.0.0.1", 9050);
    }

    public static UdpClient Join(string role)
    {
        UdpClient player = Player();
        Send(player, "join-" + role);
        Assert.Equal("accept", Receive(player));
        return player;
    }

    public static void Send(UdpClient player, string message)
    {
        byte[] b = Encoding.ASCII.GetBytes(message);
        player.Send(b, b.Length);
    }

    /// <summary>The next datagram's text, or null when none comes in time.</summary>
    public static string Receive(UdpClient player, int ms = 3000)
    {
        player.Client.ReceiveTimeout = ms;
        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
        try
        {
            byte[] b = player.Receive(ref from);
            return Encoding.ASCII.GetString(b);
        }
        catch (SocketException)
        {
            return null;
        }
    }
}
