// Stand-in for the game's leaderboard server, which can't be had here: it keeps the entries in memory and
// answers the two requests the game makes, score.jsp (keep an entry) and GetDC (one page of 30, highest first).
// Run it with `dotnet run --project stubs/ScoreServer [URL]`, or start it in-process with new ScoreServer(URL).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public class ScoreServer
{
	record Entry(int id, string name, string email, int score);

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, List<Entry>> games = new Dictionary<string, List<Entry>>();

	public static void Main(string[] args)
	{
		string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8089/sc/";
		new ScoreServer(url);
		Console.WriteLine("score server on " + url);
		Thread.Sleep(Timeout.Infinite);
	}

	public ScoreServer(string url)
	{
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() => listener.Close();

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch (Exception) { return; }
			int status = 200;
			string body;
			try { body = Answer(context.Request, ref status); }
			catch (Exception e) { status = 400; body = e.Message; }
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.OutputStream.Write(bytes);
			context.Response.Close();
		}
	}

	string Answer(HttpListenerRequest request, ref int status)
	{
		var query = request.QueryString;
		string page = request.Url.Segments.Last();
		lock (games)
		{
			if (!games.TryGetValue(query["game_id"] ?? "", out List<Entry> entries)) games[query["game_id"] ?? ""] = entries = new List<Entry>();
			if (page == "score.jsp")
			{
				entries.Add(new Entry(entries.Count + 1, query["name"], query["email"], int.Parse(query["score"])));
				return "ok";
			}
			if (page == "GetDC")
			{
				int first = (int.Parse(query["page"]) - 1) * 30;
				return new XElement("players", new XAttribute("count", entries.Count),
					entries.OrderByDescending(e => e.score).Skip(first).Take(30).Select((e, i) => new XElement("player",
						new XElement("id", e.id), new XElement("name", e.name), new XElement("score", e.score),
						new XElement("email", e.email), new XElement("mark", e.score), new XElement("pos", first + i + 1)))).ToString(SaveOptions.DisableFormatting);
			}
		}
		status = 404;
		return "not found";
	}
}
