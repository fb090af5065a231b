// The ad SDK's HTTP layer behind HTTPManager, written from its callers: requests go out through .NET's HttpClient.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Advertisements.HTTPLayer {
	internal class HTTPRequest {
		public string method, url;
		public HTTPRequest(string method, string url) { this.method = method; this.url = url; }
	}

	internal class HTTPResponse {
		public int status;
		public string body;
		public bool error;
	}

	// Tries once, then again after each of the delays (in seconds, at most maxDelay) while it fails;
	// the callback gets the first success or the last failure, off the caller's thread.
	internal class RetryRequest {
		static HttpClient client = new HttpClient();
		int[] delays;
		int maxDelay;
		HTTPRequest request;

		public RetryRequest(int[] delays, int maxDelay, HTTPRequest request) {
			this.delays = delays;
			this.maxDelay = maxDelay;
			this.request = request;
		}

		public void execute(Action<HTTPResponse> callback) {
			Task.Run(() => {
				HTTPResponse response = send();
				for (int i = 0; response.error && i < delays.Length; i++) {
					Thread.Sleep(Math.Min(delays[i], maxDelay) * 1000);
					response = send();
				}
				callback(response);
			});
		}

		HTTPResponse send() {
			HTTPResponse response = new HTTPResponse();
			try {
				using (HttpResponseMessage answer = client.Send(new HttpRequestMessage(new HttpMethod(request.method), request.url))) {
					response.status = (int)answer.StatusCode;
					response.body = new StreamReader(answer.Content.ReadAsStream()).ReadToEnd();
					response.error = !answer.IsSuccessStatusCode;
				}
			} catch (Exception e) {
				response.error = true;
				response.body = e.Message;
			}
			return response;
		}
	}
}
