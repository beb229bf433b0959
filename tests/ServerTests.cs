/*
 * Checks the server's UDP protocol with bare loopback clients: who may join, how guesses are
 * judged, how strokes are relayed and how the drawer's quit spreads. Game starts a fresh server
 * for each test, so no test depends on another.
 */
using System.Net.Sockets;
using Xunit;
using static Game;

public class ServerTests : Game
{
    [Fact]
    public void S1_OnlyTheFirstJoinsAsDrawer_AndGuessersNeedADrawer()
    {
        UdpClient guesser = Player();
        Send(guesser, "join-guesser");
        // A guesser is denied while no drawer has joined.
        Assert.Equal("denied", Receive(guesser));
        Join("drawer");
        UdpClient second = Player();
        Send(second, "join-drawer");
        Assert.Equal("denied", Receive(second));
        Join("guesser");
    }

    [Fact]
    public void S2_GuessesAreJudgedAgainstTheWord_InAnyCase()
    {
        UdpClient drawer = Join("drawer"), guesser = Join("guesser");
        Send(guesser, "gues-Bob guessed Apple");
        // With no word submitted yet, the guess is judged false; the echo, which is the sent text
        // with true or false appended, goes to both players.
        Assert.Equal("gues-Bob guessed Applefalse", Receive(drawer));
        Assert.Equal("gues-Bob guessed Applefalse", Receive(guesser));
        Send(drawer, "submit-Apple");
        Send(guesser, "gues-Bob guessed pear");
        Assert.Equal("gues-Bob guessed pearfalse", Receive(drawer));
        Assert.Equal("gues-Bob guessed pearfalse", Receive(guesser));
        Send(guesser, "gues-Bob guessed Apple");
        Assert.Equal("gues-Bob guessed Appletrue", Receive(drawer));
        Assert.Equal("gues-Bob guessed Appletrue", Receive(guesser));
    }

    [Fact]
    public void S3_StrokesGoToEveryPlayer()
    {
        UdpClient drawer = Join("drawer"), guesser = Join("guesser");
        Send(drawer, "drawx3y4x5y6x");
        Assert.Equal("drawx3y4x5y6x", Receive(guesser));
        // The drawer also gets its own stroke back.
        Assert.Equal("drawx3y4x5y6x", Receive(drawer));
    }

    [Fact]
    public void S4_TheDrawersQuitReachesTheOthersOnly_AndAnEmptyGameTakesANewDrawer()
    {
        UdpClient drawer = Join("drawer"), guesser = Join("guesser");
        Send(drawer, "submit-apple");
        Send(drawer, "quit-drawer");
        Assert.Equal("quit-drawer", Receive(guesser));
        // The quit is not echoed to the drawer that sent it; silence for 500 ms counts as nothing
        // received.
        Assert.Null(Receive(drawer, 500));
        Send(guesser, "quit");
        Join("drawer");
        UdpClient next = Join("guesser");
        Send(next, "gues-Bob guessed apple");
        // The new drawer has submitted no word, so the old word apple is judged false.
        Assert.Equal("gues-Bob guessed applefalse", Receive(next));
    }
}
