/*
 * Drives a real Form1 as a user would: it reads and sets the form's private controls through
 * reflection, clicks its buttons and feeds mouse events to its panel, while Game's server and bare
 * UdpClients play the other side. Results appear only as window messages are pumped, so each check
 * pumps until the message list or the panel changes and then asserts.
 */
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;
using static Game;

/// <summary>
/// The real Form1, shown under Xvfb and driven through its own controls; the other players are
/// plain UdpClients, since two Form1 in one process share its static fields.
/// </summary>
public class WindowTests : Game
{
    /// <summary>
    /// As a field initializer, this runs before Game's constructor starts the server; the form is
    /// only shown afterwards.
    /// </summary>
    readonly Form1 form = new Form1();

    public WindowTests()
    {
        form.Show();
        Application.DoEvents();
    }

    public override void Dispose()
    {
        form.Dispose();
        base.Dispose();
    }

    T Field<T>(string name)
    {
        // A misspelled name makes GetField return null, so the call throws and the test fails.
        return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    MyPanel Panel { get { return Field<MyPanel>("thePanel"); } }

    string List { get { return Field<TextBox>("msgList").Text; } }

    void Click(string button)
    {
        Field<Button>(button).PerformClick();
    }

    /// <summary>Pumps the form's messages until done, or for the given time.</summary>
    void Pump(Func<bool> done, int ms = 3000)
    {
        // Runs at most ms / 10 rounds of about 10 ms each, which is 300 rounds by default, and
        // stops early once done is true; it never fails on its own, so callers assert afterwards.
        for (int i = 0; i < ms / 10 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    void Shows(string line)
    {
        // The line break must follow the text, so only a finished line in the list matches.
        Pump(() => List.Contains(line + Environment.NewLine));
        Assert.Contains(line + Environment.NewLine, List);
    }

    bool HasBlue(Control panel)
    {
        // Lets pending paints finish first, because the pixels are copied from the screen; only
        // exact Color.Blue matches.
        Application.DoEvents();
        using (Bitmap shot = new Bitmap(panel.Width, panel.Height))
        {
            using (Graphics g = Graphics.FromImage(shot))
                g.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, panel.Size);
            for (int x = 0; x < shot.Width; x++)
                for (int y = 0; y < shot.Height; y++)
                    if (shot.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb()) return true;
        }
        return false;
    }

    void Mouse(string what, int x, int y)
    {
        // Calls the panel's protected OnMouseMove, OnMouseDown or OnMouseUp directly with the left
        // button, so no real pointer is needed.
        typeof(MyPanel).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    [Fact]
    public void C1_JoinsAsDrawer_OrIsRefused()
    {
        Click("join_drawer");
        Shows("accept");
        Shows("Please submit a word.");
        Assert.Equal("Submit", Field<Button>("send").Text);
        Click("quitB");
        Join("drawer");
        Click("join_drawer");
        Shows("Cannot Join As a Drawer for This Server!");
        Field<TextBox>("msgList").Text = "";
        // The form is pointed at port 9051, where Game starts no server, and shows the same
        // refusal.
        Field<TextBox>("portText").Text = "9051";
        Click("join_drawer");
        Shows("Cannot Join As a Drawer for This Server!");
    }

    [Fact]
    public void C2_JoinsAsGuesser_OnceADrawerBegan()
    {
        Click("join_guesser");
        // The form shows its own explanation and also the raw reply from the server.
        Shows("Cannot Join As a Guesser for This Server, a drawer must begin the game!");
        Shows("denied");
        Join("drawer");
        Click("join_guesser");
        Shows("accept");
        Click("quitB");
    }

    [Fact]
    public void C3_TheDrawerSubmitsTheWord_AndItLocks()
    {
        Click("join_drawer");
        UdpClient guesser = Join("guesser");
        Field<TextBox>("msgBox").Text = "apple";
        Click("send");
        // After the word is submitted, both the box and the button are disabled, and the server
        // then judges that word as true.
        Assert.False(Field<TextBox>("msgBox").Enabled);
        Assert.False(Field<Button>("send").Enabled);
        Send(guesser, "gues-Bob guessed apple");
        Assert.Equal("gues-Bob guessed appletrue", Receive(guesser));
        Click("quitB");
    }

    [Fact]
    public void C4_TheDrawersStrokeIsDrawnInBlue_AndSentOnRelease()
    {
        Click("join_drawer");
        UdpClient guesser = Join("guesser");
        Mouse("Move", 10, 10);
        Mouse("Down", 10, 10);
        Mouse("Move", 20, 20);
        Mouse("Move", 30, 25);
        Mouse("Up", 30, 25);
        // The press at 10,10 is not included; only the moves made while the button is held are,
        // each written as x then y, and the message ends with a trailing x.
        Assert.Equal("drawx20y20x30y25x", Receive(guesser));
        Assert.True(HasBlue(Panel));
        Click("quitB");
    }

    [Fact]
    public void C4_AGuessersPanelReplaysTheStroke()
    {
        UdpClient drawer = Join("drawer");
        Click("join_guesser");
        Shows("accept");
        // Checked first, so any blue found later can only come from the relayed stroke.
        Assert.False(HasBlue(Panel));
        Send(drawer, "drawx20y20x120y60x");
        Pump(() => HasBlue(Panel));
        Assert.True(HasBlue(Panel));
        Click("quitB");
    }

    [Fact]
    public void C5_EveryGuessIsShownRightOrWrong()
    {
        UdpClient drawer = Join("drawer");
        Send(drawer, "submit-apple");
        Click("join_guesser");
        Field<TextBox>("nameText").Text = "Ann";
        Field<TextBox>("msgBox").Text = "pear";
        Click("send");
        // The trailing space is part of the expected line.
        Shows("Ann guessed pear which was WRONG! ");
        Field<TextBox>("msgBox").Text = "apple";
        Click("send");
        Shows("Ann guessed apple which was RIGHT! ");
        Click("quitB");
    }

    [Fact]
    public void C6_TheDrawersQuitEndsTheGame()
    {
        Click("join_drawer");
        UdpClient guesser = Join("guesser");
        Click("quitB");
        Click("quitB");
        Assert.Equal("quit-drawer", Receive(guesser));
        Assert.True(Field<Button>("join_drawer").Enabled && Field<Button>("join_guesser").Enabled);
    }

    [Fact]
    public void C6_AGuesserSeesTheDrawerQuit_ThenQuitsAndJoinsAgain()
    {
        UdpClient drawer = Join("drawer");
        Click("join_guesser");
        Send(drawer, "quit-drawer");
        // A bare quit-drawer datagram is enough for the form to announce that the game has ended.
        Shows("The drawer quitted, the game is finished! ");
        Click("quitB");
        Click("join_drawer");
        Shows("Please submit a word.");
        Click("quitB");
    }

    [Fact]
    public void AGuessersQuitRepeatsNoLine_AndItJoinsAgain()
    {
        UdpClient drawer = Join("drawer");
        Click("join_guesser");
        Send(drawer, "gues-Bob guessed pear");
        Shows("Bob guessed pear which was WRONG! ");
        Click("quitB");
        Pump(() => false, 500);
        // Equal first and last positions mean the guess line appears at most once, so quitting did
        // not repeat it.
        Assert.Equal(List.IndexOf("Bob guessed"), List.LastIndexOf("Bob guessed"));
        Click("join_guesser");
        Send(drawer, "gues-Bob guessed plum");
        Shows("Bob guessed plum which was WRONG! ");
        Click("quitB");
    }

    [Fact]
    public void TheDrawerQuits_JoinsAgainAsDrawer_AndPlaysANewWord()
    {
        Click("join_drawer");
        Field<TextBox>("msgBox").Text = "apple";
        Click("send");
        Click("quitB");
        Click("join_drawer");
        // The word box, locked by the first submit, is open again.
        Assert.True(Field<TextBox>("msgBox").Enabled);
        Field<TextBox>("msgBox").Text = "pear";
        Click("send");
        // Being judged right shows that the server now holds pear, not apple.
        Send(Join("guesser"), "gues-Bob guessed pear");
        Shows("Bob guessed pear which was RIGHT! ");
        Click("quitB");
    }

    [Fact]
    public void TheDrawerQuits_AndJoinsAsAGuesser()
    {
        Click("join_drawer");
        Join("guesser");
        Click("quitB");
        Click("join_guesser");
        Assert.Equal("GUESS!", Field<Button>("send").Text);
        Field<TextBox>("nameText").Text = "Ann";
        Field<TextBox>("msgBox").Text = "pear";
        Click("send");
        Shows("Ann guessed pear which was WRONG! ");
        Click("quitB");
    }
}
