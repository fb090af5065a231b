/*
 * Starts an HTTP request through RetryRequest with a list of retry delays and maxDelay; the second
 * overload builds that list from a count, so retries 3 with delay 5 gives {5, 5, 5}.
 */
namespace UnityEngine.Advertisements.HTTPLayer {
	using System;
	internal class HTTPManager {
		public static void sendRequest (HTTPRequest request, Action<HTTPResponse> callback, int [] delays, int maxDelay) {
			RetryRequest retryRequest = new RetryRequest(delays, maxDelay, request);
			retryRequest.execute(callback);
		}

		public static void sendRequest (HTTPRequest request, Action<HTTPResponse> callback, int retries, int delay, int maxDelay) {
			int [] delays = new int[retries];
			for (int i=0; i < retries; i++) {
				delays[i] = delay;
			}
			sendRequest(request, callback, delays, maxDelay);
		}
	}
}
