/*
 * Runs the player against a local score server and checks login, friends' scores and pictures,
 * game-over ranking, uploading a new best and the world list. The constructor finds a free port,
 * starts the server on it, writes an account file of "id name" lines and seeds two scores, so
 * every test begins from the same server state. Each test then drives the player through the
 * commands of PlayerTest and reads the results back from components, the screen dump or the
 * server.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The score server stand-in runs on 127.0.0.1 at a free port for each test.
public class OnlineTests : PlayerTest
{
	readonly int port;
	readonly ScoreServer server;
	readonly string account;

	public OnlineTests()
	{
		// Binding to port 0 lets the system choose a free port. The probe is stopped so that
		// ScoreServer can bind that same port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new ScoreServer(port);
		account = Data + "/account.txt";
		File.WriteAllLines(account, new[] { "11 Ann", "22 Bob", "33 Cleo" });
		// This seeds Bob (22) with 40 on level 1 and Cleo (33) with 9 on level 2. Ann (11) has no
		// scores.
		Upload("22", 1, 40);
		Upload("33", 2, 9);
	}

	string Url { get { return "http://127.0.0.1:" + port + "/"; } }
	void Upload(string id, int level, int score) { new WWW(Url + "upload?id=" + id + "&level=" + level + "&score=" + score); }
	string ScoreOf(string id, int level) { return new WWW(Url + "score?id=" + id + "&level=" + level).text; }

	[Fact]
	public void LoginLoadsFriendsScoresAndPicturesAndGameOverRanksThem()
	{
		Start(Url, account);
		Run("click LoginButton Login", "wait 0.1");
		Assert.True(FB.IsLoggedIn && UtilFacebook.FriendsLoadFinished);
		Assert.Equal("Ann", UtilFacebook.first_name);
		var friends = Get<FBFriendsHolder>("FacebookFriends").FBfriends;
		Assert.Equal(new[] { "Ann", "Bob", "Cleo" }, friends.Select(f => f.FirstName));
		// The index into scores is the level minus one, so scores[0] is level 1 and scores[1] is
		// level 2.
		Assert.Equal(40, friends[1].scores[0]);
		Assert.Equal(9, friends[2].scores[1]);
		Assert.True(friends.All(f => f.Picture != null && f.gotScore));
		Run("click Saver StartLevel 1", "wait 1", "swipe 400 100 400 500 0.2", "hit Basket", "wait 1", "click Game EndGameButton", "wait 1");
		var screen = Shown();
		// Bob's seeded 40 ranks above Ann's new level 1 score. Cleo has no level 1 upload and must
		// not be listed.
		Assert.Contains("text Name: 1. Bob", screen);
		Assert.Contains("text Name: 2. Ann", screen);
		Assert.DoesNotContain("text Name: 3. Cleo", screen);
		Assert.False(Active("RestartButton"));
	}

	[Fact]
	public void LoginWithoutAnAccountFails()
	{
		Start(Url, null);
		Run("click LoginButton Login", "wait 0.1");
		Assert.False(FB.IsLoggedIn || UtilFacebook.FriendsLoadFinished);
		Assert.Empty(Get<FBFriendsHolder>("FacebookFriends").FBfriends);
	}

	[Fact]
	public void NewBestReachesTheServerWhileLoggedInElseAtTheNextLogin()
	{
		Start(Url, account);
		Run("click Saver StartLevel 3", "wait 1", "swipe 400 100 400 500 0.2", "hit Basket", "wait 1", "click Game EndGameButton", "wait 2");
		// Playing while logged out leaves the server at "0" but sets newHighscore.
		Assert.Equal("0", ScoreOf("11", 3));
		Assert.True(Get<SaveLoad>("Saver").newHighscore);
		Start(Url, account);
		Run("click LoginButton Login", "wait 0.1");
		// After logging in, the pending level 3 best of 1 has been sent.
		Assert.Equal("1", ScoreOf("11", 3));
		Assert.Equal(1, Get<FBFriendsHolder>("FacebookFriends").FBfriends[0].scores[2]);
		Run("click Saver StartLevel 2", "wait 1", "swipe 400 100 400 500 0.2", "hit Floor", "hit basket2", "wait 1", "click Game EndGameButton", "wait 2");
		Assert.Equal("1", ScoreOf("11", 2));
		// A best reached while logged in goes to the server at once, so newHighscore stays false.
		Assert.False(Get<SaveLoad>("Saver").newHighscore);
	}

	[Fact]
	public void WorldListShowsRankedRows()
	{
		Upload("44", 1, 55);
		Start(Url, null);
		Run("click Saver SetMenuActive WorldPanel", "click WorldPanel TurnOn", "wait 0.1");
		var screen = Shown();
		// Rows are ordered by score, so the 55 from id 44 ranks above Bob's 40.
		Assert.Contains("text RowText: 1. 44: 55", screen);
		Assert.Contains("text RowText: 2. 22: 40", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("text LoadingText"));
	}

	public override void Dispose()
	{
		// The server is stopped before the base class deletes the data folder.
		server.Stop();
		base.Dispose();
	}
}
