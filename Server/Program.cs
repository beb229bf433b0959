/*
 * Runs a UDP server on port 9050 for a drawing and guessing game, handling one datagram at a time
 * in an endless loop. Each ASCII message is routed by its prefix. A drawer may join only when no
 * one is playing, and guessers may join only after that. Drawing data, guesses (tagged right or
 * wrong) and a drawer's quit notice are relayed to every joined endpoint. A submitted answer is
 * stored for checking later guesses.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;

class Program
{
    static void Main(string[] args)
    {
        // Joined player endpoints; the drawer is the first entry, since a drawer is accepted only
        // while the list is empty.
        ArrayList Clients = new ArrayList();
        ArrayList CheckClients = new ArrayList();
        IPEndPoint localEP = new IPEndPoint(IPAddress.Any, 9050);
        UdpClient server = new UdpClient(localEP);
        IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);
        // Stays empty until an answer is submitted, and while empty every guess is marked false.
        string matchAnswer = "";
        while (true)
        {
            byte[] received;
            // A datagram sent to a player that has gone can come back as a reset; the game goes on.
            try
            {
                received = server.Receive(ref remoteEP);
            }
            catch (SocketException e) when (e.SocketErrorCode == SocketError.ConnectionReset)
            {
                continue;
            }
            Console.Write("Received from {0}: ", remoteEP.ToString());
            string Message = Encoding.ASCII.GetString(received, 0, received.Length);
            Console.WriteLine(Message);
            // The prefix checks run one after another on the same string, so a denial replaces
            // Message with "denied" and no later branch matches it.
            if (Message.StartsWith("join"))
            {
                if (Message.EndsWith("drawer"))
                {
                    if(Clients.Count == 0)
                    {
                        matchAnswer = "";
                        addDrawer(Clients, localEP, server, remoteEP);
                    }
                    else
                    {
                        Message = "denied";
                        received = Encoding.ASCII.GetBytes(Message);
                        server.Send(received, received.Length, remoteEP);
                    }
                }
                if (Message.EndsWith("guesser"))
                {
                    if (Clients.Count == 0)
                    {
                        Message = "denied";
                        received = Encoding.ASCII.GetBytes(Message);
                        server.Send(received, received.Length, remoteEP);
                    }
                    else
                    {
                        addGuesser(Clients, localEP, server, remoteEP);
                    }
                }
            }
            if (Message.StartsWith("quit"))
            {
                // The sender is removed before relaying, so a drawer's quit notice reaches only
                // the players who remain.
                Clients.Remove(remoteEP);
                if (Message.EndsWith("drawer"))
                {
                    foreach (IPEndPoint sendEP in Clients)
                    {
                        received = Encoding.ASCII.GetBytes(Message);
                        server.Send(received, received.Length, sendEP);
                    }
                }
            }
            if (Message.StartsWith("draw"))
            {
                foreach (IPEndPoint sendEP in Clients)
                {
                    received = Encoding.ASCII.GetBytes(Message);
                    server.Send(received, received.Length, sendEP);
                }
            }
            if (Message.StartsWith("gues"))
            {
                // The answer was lowercased at submit, so matching ignores case: with answer
                // "cat", "guess Cat" ends in "cat" and is relayed as "guess Cattrue".
                if (matchAnswer != "" && Message.ToLower().EndsWith(matchAnswer))
                {
                    Message = Message + "true";
                }
                else
                {
                    Message = Message + "false";
                }
                // The sender is in Clients, so the guesser also receives the tagged result.
                foreach (IPEndPoint sendEP in Clients)
                {
                    received = Encoding.ASCII.GetBytes(Message);
                    server.Send(received, received.Length, sendEP);
                }
            }
            if (Message.StartsWith("submit"))
            {
                // Substring(7) skips the seven characters of "submit ", so "submit Cat" stores
                // "cat".
                matchAnswer = Message.Substring(7).ToLower();
            }
        }
    }
    /// <summary>
    /// Records the sender as a player and replies "accept"; addGuesser does the same, and only the
    /// checks in Main differ between the two roles.
    /// </summary>
    public static void addDrawer(ArrayList Clients, IPEndPoint localEP, UdpClient server, IPEndPoint remoteEP)
    {
        Clients.Add(remoteEP);
        string welcome = "accept";
        byte[] data = Encoding.ASCII.GetBytes(welcome);
        server.Send(data, data.Length, remoteEP);
    }
    public static void addGuesser(ArrayList Clients, IPEndPoint localEP, UdpClient server, IPEndPoint remoteEP)
    {
        Clients.Add(remoteEP);
        string welcome = "accept";
        byte[] data = Encoding.ASCII.GetBytes(welcome);
        server.Send(data, data.Length, remoteEP);
    }

}
