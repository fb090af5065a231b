// Stand-in for the engine's ad service: no ad network here, so every Show answers Failed.
using System;

namespace UnityEngine.Advertisements {
	public class Advertisement {
		public static bool isSupported = true;
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode) {
			// Only logs here; Unity's Initialize sets up the ad service.
			Debug.Log("Advertisement.Initialize " + appId + " on " + new DeviceInfoEditor().name() + (testMode ? ", test mode" : ""));
		}

		public static void Show(string zoneId, ShowOptions options) {
			Debug.Log("Advertisement.Show " + (zoneId ?? "default zone") + (options.pause ? ", paused" : ""));
			if (options.resultCallback != null) options.resultCallback(ShowResult.Failed);
		}
	}

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public enum ShowResult { Failed, Skipped, Finished }

	public abstract class DeviceInfoPlatform {
		public abstract String name();
	}
}
