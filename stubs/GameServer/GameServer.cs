// Stand-in for the game's leaderboard server, which is not rebuilt: a small HTTP server on a port of this machine that
// the engine stand-in's WWW reaches when GAME_SERVER points at it. For each of the three boards (moneyrank, bossrank,
// blackjack) it keeps in memory the latest score each player id submitted (<board>_submit.php, a form with id, score,
// name, ceoid, countryid) and answers the board's get (<board>_get.php) with its rows, best score first, as
// "id,name,score,ceoid,countryid;" rows, the format LeaderController reads.
//
//   dotnet run --project stubs/GameServer -- [--port 5080]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
	static readonly string[] Boards = { "moneyrank", "bossrank", "blackjack" };

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, Dictionary<string, string[]>> boards = Boards.ToDictionary(b => b, b => new Dictionary<string, string[]>());

	public GameServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static int Main(string[] args)
	{
		int port = args.Length == 2 && args[0] == "--port" ? int.Parse(args[1]) : 5080;
		GameServer server = new GameServer(port);
		server.Start();
		Console.WriteLine("Leaderboard server on http://127.0.0.1:" + port + "/ (Ctrl+C stops it)");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		string page = context.Request.Url.AbsolutePath.Split('/').Last();
		string board = Boards.FirstOrDefault(b => page == b + "_submit.php" || page == b + "_get.php");
		string text = "";
		if (board == null)
			context.Response.StatusCode = 404;
		else if (page.EndsWith("_submit.php"))
		{
			string form = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			var fields = HttpUtility.ParseQueryString(form);
			lock (boards) boards[board][fields["id"]] = new[] { fields["id"], fields["name"], fields["score"], fields["ceoid"], fields["countryid"] };
		}
		else
			lock (boards) text = string.Concat(boards[board].Values.OrderByDescending(row => double.Parse(row[2])).Select(row => string.Join(",", row) + ";"));
		byte[] body = Encoding.UTF8.GetBytes(text);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
