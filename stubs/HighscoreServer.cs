// Stand-in for the game's highscore web server (addscore.php and display.php), on 127.0.0.1 only.
// addscore.php checks the MD5 hash of name, score and the secret key the way HSController makes it,
// keeps the score and answers "ok"; a wrong hash gets an error status. display.php answers the best
// ten, highest first, as "name:score;" each. Scores are kept while the process runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class HighscoreServer
{
	/// <summary>The same placeholder key that HSController ships.</summary>
	const string secretKey = "YOUR_SECRET_KEY";

	readonly HttpListener listener = new HttpListener();
	readonly List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

	/// <summary>The base URL, ending in "/", for HSController.weburl.</summary>
	public readonly string url;

	/// <summary>Starts on a free port of 127.0.0.1.</summary>
	public HighscoreServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			var query = context.Request.QueryString;
			string path = context.Request.Url.AbsolutePath, answer;
			int score;
			lock (scores)
			{
				if (path.EndsWith("/display.php"))
				{
					answer = string.Concat(scores.OrderByDescending(s => s.Value).Take(10).Select(s => s.Key + ":" + s.Value + ";"));
				}
				else if (path.EndsWith("/addscore.php") && int.TryParse(query["score"], out score) && query["name"] != null
					&& query["hash"] == Md5(query["name"] + query["score"] + secretKey))
				{
					scores.Add(new KeyValuePair<string, int>(query["name"], score));
					answer = "ok";
				}
				else
				{
					context.Response.StatusCode = path.EndsWith("/addscore.php") ? 403 : 404;
					answer = "refused";
				}
			}
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static string Md5(string s)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}
}
