// Stand-in for the game's highscore server (a game's server: plain stand-in, not rebuilt), on 127.0.0.1 at a given
// port. GET /upload?id=I&level=L&score=S stores a score; /score?id=I&level=L answers it, or "0";
// /world?level=L answers "name:score%&%&%" repeated, best first, in ISO-8859-1. Run: dotnet run --project stubs -- PORT
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public class ScoreServer
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, int> scores = new Dictionary<string, int>();

	public ScoreServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static void Main(string[] args)
	{
		new ScoreServer(int.Parse(args[0]));
		System.Console.WriteLine("score server on http://127.0.0.1:" + args[0] + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public void Stop() { listener.Close(); }

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			var q = context.Request.QueryString;
			string answer = "";
			lock (scores)
			{
				switch (context.Request.Url.AbsolutePath)
				{
					case "/upload":
						scores[q["id"] + "|" + q["level"]] = int.Parse(q["score"]);
						break;
					case "/score":
						int score;
						answer = scores.TryGetValue(q["id"] + "|" + q["level"], out score) ? score.ToString() : "0";
						break;
					case "/world":
						answer = string.Concat(scores.Where(s => s.Key.EndsWith("|" + q["level"])).OrderByDescending(s => s.Value)
							.Select(s => s.Key.Split('|')[0] + ":" + s.Value + "%&%&%"));
						break;
				}
			}
			byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(answer);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
