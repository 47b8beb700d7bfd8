// Stand-in for the dreamlo web leaderboard (a server that can't be had here): serves on loopback the
// three calls the game makes, keeping the board in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Dreamlo
{
	public class DreamloServer : IDisposable
	{
		private readonly List<Entry> board = new List<Entry>();
		private readonly HttpListener listener = new HttpListener();
		private readonly string privateCode;
		private readonly string publicCode;
		// The address for LeaderBoard.webURL
		public readonly string url;

		private class Entry
		{
			public string name;
			public int score;
			public int seconds;
			public string text;
			public DateTime date;
		}

		public DreamloServer(string privateCode, string publicCode)
		{
			this.privateCode = privateCode;
			this.publicCode = publicCode;
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/lb/";
			free.Stop();
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
				{
					return;
				}
				string[] parts = context.Request.RawUrl.Substring("/lb/".Length).Split('/');
				string answer = Answer(Array.ConvertAll(parts, Uri.UnescapeDataString));
				context.Response.StatusCode = answer == null ? 404 : 200;
				byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not found");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		// code/command/arguments; null for a wrong code or command
		private string Answer(string[] parts)
		{
			lock (board)
			{
				if (parts.Length == 6 && parts[0] == privateCode && parts[1] == "add" && int.TryParse(parts[3], out int score) && int.TryParse(parts[4], out int seconds))
				{
					Entry entry = board.Find(e => e.name == parts[2]);
					if (entry == null)
						board.Add(entry = new Entry { name = parts[2] });
					entry.score = score;
					entry.seconds = seconds;
					entry.text = parts[5];
					entry.date = DateTime.Now;
					return "OK";
				}
				if (parts.Length == 3 && parts[0] == privateCode && parts[1] == "delete")
				{
					board.RemoveAll(e => e.name == parts[2]);
					return "OK";
				}
				if (parts.Length == 3 && parts[0] == publicCode && parts[1] == "pipe")
				{
					// name|score|seconds|text|date|index, best score first
					return string.Concat(board.OrderByDescending(e => e.score).Select((e, i) => e.name + "|" + e.score + "|" + e.seconds + "|" + e.text + "|" + e.date.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture) + "|" + i + "\n"));
				}
				return null;
			}
		}
	}
}
