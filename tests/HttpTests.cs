/*
 * Tests HTTPManager.sendRequest against a loopback TCP server that answers two of every three
 * connections with 500. The first request must succeed after two failures, and the second must end
 * in a 500 error. The server's connection count checks how many attempts were made, and a polling
 * helper checks that exactly one callback arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Advertisements.HTTPLayer;
using Xunit;

public class HttpTests {
	// A loopback server that fails twice, then answers, over and over.
	[Fact]
	public void SendRequestRetriesAfterItsDelaysAndCallsBackOnce() {
		// Port 0 lets the OS pick a free port, which is read back when building the URL.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		int served = 0;
		Task.Run(() => {
			while (true) {
				using (TcpClient client = server.AcceptTcpClient()) {
					StreamReader request = new StreamReader(client.GetStream());
					while (request.ReadLine() != "") { }
					// Connections 0 and 1 get 500 and connection 2 gets 200, repeating every
					// three.
					string status = served++ % 3 < 2 ? "500 Failing" : "200 OK";
					byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
					client.GetStream().Write(answer, 0, answer.Length);
				}
			}
		});
		HTTPRequest get = new HTTPRequest("GET", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");

		// The delays are held to maxDelay 0, so the two retries come at once.
		List<HTTPResponse> answered = call(done => HTTPManager.sendRequest(get, done, new int[] { 30, 30 }, 0));
		Assert.Single(answered);
		Assert.Equal(200, answered[0].status);
		Assert.Equal("ok", answered[0].body);
		Assert.False(answered[0].error);

		List<HTTPResponse> failed = call(done => HTTPManager.sendRequest(get, done, 1, 1, 1));
		Assert.Single(failed);
		Assert.Equal(500, failed[0].status);
		Assert.True(failed[0].error);
		// Three connections for the first call, plus two for the second, both answered 500.
		Assert.Equal(5, served);
		server.Stop();
	}

	static List<HTTPResponse> call(Action<Action<HTTPResponse>> send) {
		List<HTTPResponse> got = new List<HTTPResponse>();
		send(response => { lock (got) got.Add(response); });
		// Waits up to ten seconds for a first callback, then 300 ms more so that a duplicate would
		// fail Assert.Single.
		for (int i = 0; i < 100 && got.Count == 0; i++) Thread.Sleep(100);
		Thread.Sleep(300);
		return got;
	}
}
