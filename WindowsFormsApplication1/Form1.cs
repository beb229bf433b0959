/*
 * Runs the client side of a UDP drawing-and-guessing game: the player joins as drawer or guesser,
 * and on an "accept" reply a background thread starts reading server datagrams. Guessers also
 * start a second thread that paints the strokes the reader parses; the two threads share toDraw,
 * guarded by a lock on that list, and the startDrawing flag, and both stop once abortThreads is
 * set. Messages reach the screen through SetText, which moves the work onto the UI thread. The
 * static client and isDrawer are shared with MyPanel, which sends the drawer's strokes over the
 * same socket.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Text of the last datagram; only the receive thread uses it, and it is cut down in place
        /// while a message is parsed.
        /// </summary>
        string msg;
        /// <summary>
        /// Panel handle, read on the UI thread before the drawing thread starts, so that thread
        /// works only with the raw handle and never touches the control itself.
        /// </summary>
        IntPtr hwnd;

        /// <summary>
        /// Set by the receive thread when a batch of points is ready, and cleared by the drawing
        /// thread once it has painted a non-empty batch.
        /// </summary>
        bool startDrawing;
        /// <summary>
        /// Static so MyPanel can tell whether mouse strokes should be drawn and sent.
        /// </summary>
        public static bool isDrawer;
        /// <summary>
        /// Points parsed from "draw" messages that are waiting to be painted; both threads lock
        /// this list itself.
        /// </summary>
        ArrayList toDraw;
        /// <summary>
        /// Static and copied into MyPanel.client on join, so strokes and game messages share one
        /// socket; null while not joined.
        /// </summary>
        public static UdpClient client;

        /// <summary>
        /// Stop flag polled by both worker loops; it is set on a receive error or when the drawer
        /// quits, and reset to false on each successful join.
        /// </summary>
        bool abortThreads;
        public Form1()
        {
            InitializeComponent();
            send.Enabled = false;
            msg = "";
            startDrawing = false;
            isDrawer = false;
            toDraw = new ArrayList();
            abortThreads = false;
        }

        /// <summary>
        /// The port text must parse as an integer. The UdpClient constructor fixes the remote host,
        /// so every later Send without an endpoint goes to that server.
        /// </summary>
        private void join_drawer_Click(object sender, EventArgs e)
        {
            int port = int.Parse(portText.Text);
            
            client = new UdpClient(hostText.Text, port);
            MyPanel.client = client;

            string message = "join-drawer" ;
            byte[] b = Encoding.ASCII.GetBytes(message);

            client.Send(b, b.Length);

            IPEndPoint server = new IPEndPoint(IPAddress.Any, 0);
            // Blocks the UI thread until the server replies to the join request, for five seconds at
            // most; no reply, or a refused connection, is taken as a refusal.
            client.Client.ReceiveTimeout = 5000;
            try
            {
                b = client.Receive(ref server);
            }
            catch (SocketException)
            {
                b = new byte[0];
            }
            // Zero means no timeout, so the receive thread started below can wait indefinitely
            // between messages.
            client.Client.ReceiveTimeout = 0;
            message = Encoding.ASCII.GetString(b, 0, b.Length);
   

            if (message == "accept")
            {
                // Becomes the drawer: the join buttons are locked, and the send button now submits
                // the secret word instead of a guess.
                send.Enabled = true;
                join_guesser.Enabled = false;
                join_drawer.Enabled = false;
                isDrawer = true;
                abortThreads = false;
                
                SetText(message);
                SetText("Please submit a word.");
                send.Text = "Submit";
                
                // The drawer starts only the receive thread; its own strokes are painted locally
                // by MyPanel, so it needs no drawing thread.
                read();
            }

            else
            {               
                // Dropping the client lets the player try to join again with other settings.
                client.Close();
                client = null;
                SetText("Cannot Join As a Drawer for This Server!");
            }

        }

        private void join_guesser_Click(object sender, EventArgs e)
        {
            int port = int.Parse(portText.Text);
            client = new UdpClient(hostText.Text, port);
            MyPanel.client = client;

            string message = "join-guesser";
            byte[] b = Encoding.ASCII.GetBytes(message);

            client.Send(b, b.Length);

            IPEndPoint server = new IPEndPoint(IPAddress.Any, 0);
            // Same five-second join handshake as the drawer path.
            client.Client.ReceiveTimeout = 5000;
            try
            {
                b = client.Receive(ref server);
            }
            catch (SocketException)
            {
                b = new byte[0];
            }
            client.Client.ReceiveTimeout = 0;
            message = Encoding.ASCII.GetString(b, 0, b.Length);

            if (message == "accept")
            {
                send.Enabled = true;
                join_guesser.Enabled = false;
                join_drawer.Enabled = false;
                abortThreads = false;

                SetText(message);
                read();
                // Guessers also need the painting thread, which consumes the points the receive
                // thread parses.
                DrawOnPanel();
            }
            else
            {
                client.Close();
                client = null;
                SetText("Cannot Join As a Guesser for This Server, a drawer must begin the game!");
                // Also shows the server's reply, which is empty when nothing arrived in time.
                SetText(message);
            }

        }

        private void send_Click(object sender, EventArgs e)
        {
            string message = "";
            // The drawer sends "submit-<word>" once and then locks the input; a guesser sends
            // "gues-<name> guessed <text>" and can keep guessing, since the box is cleared for the
            // next try.
            if (isDrawer)
            {
                
                message = "submit-" + msgBox.Text;
                send.Enabled = false;
                msgBox.Enabled = false;
            }
            else
            {
                string name = nameText.Text;
                message = "gues-" + name + " guessed " + msgBox.Text;
                msgBox.Text = "";
            }

            byte[] b = Encoding.ASCII.GetBytes(message);
            client.Send(b, b.Length);
        }

        private void quitB_Click(object sender, EventArgs e)
        {
            if (client == null) return;

            string message = "quit";

            // Tells the server whether the drawer or a guesser is leaving.
            if (isDrawer) message+= "-drawer";
            byte[] b = Encoding.ASCII.GetBytes(message);
            client.Send(b, b.Length);
            client.Close();
            client = null;

            // Restores the state of a fresh form so either join button can be used again.
            isDrawer = false;
            msgBox.Enabled = true;
            send.Text = "GUESS!";
            send.Enabled = false;
            join_guesser.Enabled = true;
            join_drawer.Enabled = true;
        }

        private delegate void SetTextCallback(string text);
        /// <summary>
        /// Appends one line to msgList. When called from a worker thread, it calls itself again
        /// through Invoke on the UI thread, which waits until the text has been added.
        /// </summary>
        private void SetText(string text)
        {
            if (this.msgList.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                this.Invoke(d, new object[] { text });
            }
            else
            {
                this.msgList.Text += text + System.Environment.NewLine;
            }

        }
        public void read()
        {
            
            // Blocks on Receive and handles each datagram by its prefix; a SocketException, such
            // as one from a closed socket, ends the loop.
            Thread receiveThread = new Thread(() =>
            {
                while (!abortThreads)
                {
                    IPEndPoint server = new IPEndPoint(IPAddress.Any, 0);
                    byte[] b = new byte[1] ;
                    try
                    {
                        b = client.Receive(ref server);
                        msg = Encoding.ASCII.GetString(b, 0, b.Length);
                    }
                    catch(SocketException)
                    {
                        abortThreads = true;
                        break;
                    }
 
                    if (msg.StartsWith("draw"))
                    {
                        // A bare "drawx", sent after a release with no recorded points, leaves an
                        // empty string and adds nothing.
                        msg = msg.Length > 5 ? msg.Substring(5) : "";
                        int lastX = 0, lastY = 0;
                        int start = 0;
                        // The drawing thread empties toDraw under the same lock once it has painted it.
                        lock (toDraw)
                        {
                            // After the prefix is dropped, the text looks like "10y20x30y40x".
                            // Each run of digits ends at a letter: a run ending at 'y' is an X
                            // value, and a run ending at 'x' is a Y value that completes a point.
                            // Traced: "10" at the 'y' sets lastX to 10, "20" at the next 'x' adds
                            // (10,20), and then (30,40) follows. A run that fails to parse stops
                            // the batch but keeps the points added so far.
                            for (int i = 0; i < msg.Length; i++)
                            {
                                char c = msg[i];
                                if (c != 'x' && c != 'y')
                                    continue;
                                int value;
                                if (!int.TryParse(msg.Substring(start, i - start), out value))
                                    break;
                                if (c == 'y')
                                {
                                    lastX = value;
                                }
                                else
                                {
                                    lastY = value;
                                    toDraw.Add(new Point(lastX, lastY));
                                }
                                start = i + 1;
                            }
                            // Set even when no point was added; the drawing thread clears it only
                            // after painting a non-empty batch.
                            startDrawing = true;
                        }
                    }
                    else if (msg.StartsWith("accept"))
                        SetText(Encoding.ASCII.GetString(b, 0, b.Length));
                    else if (msg.StartsWith("gues")) {
                        // Strips the five-character "gues-" prefix and the four-letter "true"
                        // suffix; the length check keeps the substring length from going negative.
                        if (msg.EndsWith("true") && msg.Length >= 9)
                            SetText(msg.Substring(5, msg.Length - 9) + " which was RIGHT! ");
                        // Same for "false", which is five letters long, hence 10.
                        if (msg.EndsWith("false") && msg.Length >= 10)
                            SetText(msg.Substring(5, msg.Length - 10) + " which was WRONG! ");
                    }
                    else if (msg.StartsWith("quit"))
                    {
                            msg = "quit";
                            b = Encoding.ASCII.GetBytes(msg);
                            // Acknowledges the drawer's quit, then ends this loop for good; Quit
                            // closes the client.
                            client.Send(b, b.Length);
                            SetText("The drawer quitted, the game is finished! ");
                            abortThreads = true;
                            Thread.CurrentThread.Abort();
                            
                        
                    }
                    else
                    {
                        // Any other message longer than five characters is shown without its first
                        // four bytes.
                        if (msg.Length > 5)
                            SetText(Encoding.ASCII.GetString(b, 4, b.Length - 4));
                    }



                }
                
            });
            // Background, so the thread does not keep the process alive after the form closes.
            receiveThread.IsBackground = true;
            receiveThread.Start();

            
        }

        /// <summary>
        /// Starts a thread that polls startDrawing in a tight loop and paints each queued batch as
        /// one connected line on the panel.
        /// </summary>
        void DrawOnPanel()
        {
            hwnd = thePanel.Handle;
            Thread drawThread = new Thread(() => {
                Graphics g = Graphics.FromHwnd(hwnd);
              
                try
                {
                    while (!abortThreads)
                    {
                        if (startDrawing)
                        {
                            // Points that come in while the batch is painted wait for the lock, so the
                            // Clear below never drops them.
                            lock (toDraw)
                            {
                                if (toDraw.Count > 0)
                                {
                                
                                    // Both start at the first point, so the first segment has zero
                                    // length and each batch begins fresh rather than joining the
                                    // end of the previous batch.
                                    Point last = (Point)toDraw[0];
                                    Point cur = (Point)toDraw[0];

                                    for (int i = 0; i < toDraw.Count; i++)
                                    {
                                        cur = (Point)toDraw[i];
                                        g.DrawLine(MyPanel.pen, cur, last);
                                        last = cur;

                                    }
                                    System.Console.WriteLine(cur + "  last  " + last);
                                    startDrawing = false;
                                    toDraw.Clear();
                                }
                            }
                        }
                       
                    }
                }
                finally
                {
                    // Releases the Graphics from FromHwnd once the loop ends on abortThreads.
                    if (g != null)
                        g.Dispose();
                }
                
            });
            drawThread.IsBackground = true;
            drawThread.Start();
            
        }
    }
}
