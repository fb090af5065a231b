/*
 * Reports the platform name "editor" to the ad SDK's device info.
 */
using System;

namespace UnityEngine.Advertisements {
	internal class DeviceInfoEditor : DeviceInfoPlatform {
		public DeviceInfoEditor () : base () {}
		public override String name () { return "editor"; }
	}

}
