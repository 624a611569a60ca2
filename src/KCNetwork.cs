using UnityEngine;

public static class KCNetwork {
	// True while the device has a network (wifi or mobile data).
	public static bool KCOnline() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
