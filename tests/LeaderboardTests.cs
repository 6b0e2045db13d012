/*
 * Tests the high-score scene against a score server running in this process on a local port. The
 * constructor binds a listener to port 0 to get a free port from the system, then releases it. It
 * publishes the URL through SCORE_URL before any scene reads it. Each test that needs a server
 * creates one. Dispose stops it and clears the variable.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The score server's stand-in runs in-process on a free local port.
public class LeaderboardTests : Play, IDisposable
{
	readonly string url;
	/// <summary>
	/// Stays null in tests that never start a server, hence the null-conditional Stop in Dispose.
	/// </summary>
	ScoreServer server;

	public LeaderboardTests()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/sc/";
		probe.Stop();
		Environment.SetEnvironmentVariable("SCORE_URL", url);
		Host.Register();
	}

	public void Dispose()
	{
		server?.Stop();
		Environment.SetEnvironmentVariable("SCORE_URL", null);
	}

	void Post(int count)
	{
		using HttpClient http = new HttpClient();
		// Each request is awaited, so every score is stored before the scene loads. Player pi
		// scores i*10, so pN ranks first.
		for (int i = 1; i <= count; i++) http.GetStringAsync(url + "score.jsp?game_id=404&name=p" + i + "&email=e&score=" + i * 10).Wait();
	}

	/// <summary>
	/// Joins the label texts of the item row at a rank: the rank, the name and the score.
	/// </summary>
	static string Row(int rank) => string.Join(" ", Find("item" + rank).GetComponentsInChildren<UILabel>().Select(l => l.text));
	static int Rows => Find("grid").transform.childCount;

	[Fact]
	public void Leaderboard_ListsPagesOf30()
	{
		server = new ScoreServer(url);
		Post(65);
		Start("highscore");
		Do("wait 0.1");
		Assert.Equal(30, Rows);
		Assert.Equal("1 p65 650", Row(1));
		Assert.Equal("30 p36 360", Row(30));
		// With 65 scores the pages hold 30, 30 and 5 rows. The third LoadMore stays on the last
		// page, showing ranks 61 to 65.
		Do("send scores LoadMore true", "wait 0.1", "send scores LoadMore true", "wait 0.1", "send scores LoadMore true", "wait 0.1");
		Assert.Equal(5, Rows);
		Assert.Equal("61 p5 50", Row(61));
		Assert.Equal("65 p1 10", Row(65));
		Do("send scores LoadMore false", "wait 0.1");
		Assert.Equal(30, Rows);
		Assert.Equal("31 p35 350", Row(31));
		Do("tap btn_back");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void Leaderboard_StopsAtTheLastFullPage()
	{
		server = new ScoreServer(url);
		Post(60);
		Start("highscore");
		// With exactly 60 scores, the second LoadMore does not open an empty page, so ranks 31 to
		// 60 remain.
		Do("wait 0.1", "send scores LoadMore true", "wait 0.1", "send scores LoadMore true", "wait 0.1");
		Assert.Equal(30, Rows);
		Assert.Equal("31 p30 300", Row(31));
	}

	[Fact]
	public void Leaderboard_WithoutServerOffersReload()
	{
		Start("highscore");
		Assert.Equal("Internet connection problems! Please check again!", Find("loading").GetComponent<UILabel>().text);
		Assert.Equal(1, Scale("btn_reload"));
		server = new ScoreServer(url);
		Post(1);
		// Load retries once the server is up, hides the reload button and fills the rows.
		Do("send scores Load", "wait 0.1");
		Assert.Equal(0, Scale("btn_reload"));
		Assert.Equal("1 p1 10", Row(1));
	}

	[Fact]
	public void Upload_LevelCompletePutsTheScoreOnTheBoard()
	{
		server = new ScoreServer(url);
		Environment.SetEnvironmentVariable("PLAYER_NAME", "Ann Lee");
		PlayerPrefs.SetInt("score", 700);
		Start("game_play");
		// Completing a level uploads the saved score under PLAYER_NAME.
		Do("spawn nextlevel");
		Start("highscore");
		Do("wait 0.1");
		Assert.Equal("1 Ann Lee 700", Row(1));
	}
}
