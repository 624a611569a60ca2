using UnityEngine;
using System.Collections;

namespace QualatraWeb {
	/// <summary>
	/// One web request on its own object: retrieveText / retrieveBinary start it, status turns true
	/// when it has ended (error stays null on success), destroyInstance removes the object.
	/// </summary>
	public class KCWeb : MonoBehaviour {
		public bool status = false;
		public string error;
		public string textResult;
		public byte[] bytesResult;

		// Each caller gets its own request object, so requests running at once do not mix.
		public static KCWeb Instance {
			get {
				GameObject go = new GameObject("KCWeb");
				DontDestroyOnLoad(go);
				return go.AddComponent<KCWeb>();
			}
		}

		public void retrieveText(string url, WWWForm form, float connectTimeOut, float timeOut, bool post = true) {
			StartCoroutine(retrieve(url, form, connectTimeOut, timeOut, post, false));
		}

		// Binary downloads are plain GETs unless post is set (the form then goes with them).
		public void retrieveBinary(string url, WWWForm form, float connectTimeOut, float timeOut, bool post = false) {
			StartCoroutine(retrieve(url, form, connectTimeOut, timeOut, post, true));
		}

		// Times out after connectTimeOut seconds without any answer, or timeOut seconds in all
		// (real time: the request runs outside the frame loop).
		private IEnumerator retrieve(string url, WWWForm form, float connectTimeOut, float timeOut, bool post, bool binary) {
			status = false;
			error = null;
			WWW www = post ? new WWW(url, form) : new WWW(url);
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			while (!www.isDone) {
				float waited = (float)watch.Elapsed.TotalSeconds;
				if (waited > timeOut || (waited > connectTimeOut && www.progress <= 0f)) {
					error = "timeout";
					www.Dispose();
					status = true;
					yield break;
				}
				yield return null;
			}
			if (string.IsNullOrEmpty(www.error)) {
				if (binary) {
					bytesResult = www.bytes;
				} else {
					textResult = www.text;
				}
			} else {
				error = www.error;
			}
			status = true;
		}

		public void destroyInstance() {
			Destroy(gameObject);
		}
	}
}
