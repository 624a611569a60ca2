/*
 * Moves a renderer-bearing pointer in a timed straight sweep between two points and broadcasts
 * down, drag and up messages to every GameObject in the scene along the way. A SetHand overload or
 * the inspector start and end transforms fix the endpoints. StartHand then offsets them and works
 * out a per-axis speed, Update steps toward the end each frame, and StopHand ends the sweep. The
 * static instance, set in Awake, lets other code ask whether a sweep is running.
 */
using UnityEngine;

namespace FenteRen {
  [RequireComponent (typeof (Renderer))]
  public class Hand : MonoBehaviour {
    /// <summary>
    /// Set to the last Hand that ran Awake; IsHandActive reads it.
    /// </summary>
    public static Hand instance;
    public Transform fingerPoint;
    public string onDownMessage = "OnDownMessage";
    public string onUpMessage = "OnUpMessage";
    public string onDragMessage = "OnDragMessage";
    public Transform startTransform;
    public Transform endTransform;
    public float seconds = 2.3f;
    /// <summary>
    /// The sweep ends once the transform is within this world distance of the end point.
    /// </summary>
    public float deltaDistanceAccuracy = 0.5f;
    Vector3 _startPos;
    Vector3 _endPos;
    Vector3 _speed;
    private bool _isEnabledHand;
    // Use this for initialization
    void Awake () {
      instance = this;
    }
    public void StopHand () {
      this._isEnabledHand = false;
      // The broadcast reaches every GameObject that is found; DontRequireReceiver lets objects
      // without a matching method ignore it.
      GameObject[] array = FindObjectsOfType (typeof(GameObject)) as GameObject[];
      foreach(GameObject go in array) {
        if (null == go) {
          continue;
        }
        go.SendMessage(this.onUpMessage,SendMessageOptions.DontRequireReceiver);
      }
    }
    public void StartHand () {
      this._isEnabledHand = true;
      // Shifting both endpoints by the pivot-to-fingerPoint offset makes fingerPoint, not the
      // pivot, travel the path; the += adds to the positions SetHand has just stored.
      this._startPos.x += this.transform.position.x - this.fingerPoint.position.x;
      this._startPos.y += this.transform.position.y - this.fingerPoint.position.y;
      this._endPos.x += this.transform.position.x - this.fingerPoint.position.x;
      this._endPos.y += this.transform.position.y - this.fingerPoint.position.y;
      // Each axis gets its own speed so all axes arrive together: start (0,0,0), end (4,2,0) and
      // seconds 2 give a speed of (2,1,0).
      this._speed = new Vector3(Mathf.Abs(this._startPos.x - this._endPos.x) / this.seconds,Mathf.Abs(this._startPos.y - this._endPos.y) / this.seconds,Mathf.Abs(this._startPos.z - this._endPos.z) / this.seconds);
      this.transform.position = this._startPos;
      GameObject[] array = FindObjectsOfType (typeof(GameObject)) as GameObject[];
      foreach(GameObject go in array) {
        if (null == go) {
          continue;
        }
        go.SendMessage(this.onDownMessage,SendMessageOptions.DontRequireReceiver);
      }
    }
    public void SetHand (Vector3 startV3, Vector3 endV3) {
      this._startPos = startV3;
      this._endPos = endV3;
      this.StartHand ();
    }
    public void SetHand (Transform startTransf, Vector3 endV3) {
      this._startPos = startTransf.position;
      this._endPos = endV3;
      this.StartHand ();
    }
    public void SetHand (Vector3 startV3, Transform endTransf) {
      this._startPos = startV3;
      this._endPos = endTransf.position;
      this.StartHand ();
    }
    public void SetHand (Transform startTransf, Transform endTransf) {
      this._startPos = startTransf.position;
      this._endPos = endTransf.position;
      this.StartHand ();
    }
    // Update is called once per frame
    void Update () {
      if(this._isEnabledHand) {
        if(!this.GetComponent<Renderer>().enabled){
          this.GetComponent<Renderer>().enabled = true;
        }
      }else{
        if(this.GetComponent<Renderer>().enabled){
          this.GetComponent<Renderer>().enabled = false;
        }
        // Endpoints set in the inspector start one sweep and are then cleared, so the sweep does
        // not rerun after StopHand.
        if(null != this.startTransform && null != this.endTransform) {
          this.SetHand(this.startTransform,this.endTransform);
          this.startTransform = this.endTransform = null;
        }
        return;
      }
      // The arrival check runs before the move, so the frame that arrives sends up messages
      // instead of a drag message.
      if(Vector3.Distance(this.transform.position,this._endPos) < this.deltaDistanceAccuracy) {
        this.StopHand();
        return;
      }
      // Each axis steps toward the end by its speed times frame time, taking its direction from
      // the sign of the remaining gap.
      this.transform.position += new Vector3(Mathf.Sign(this._endPos.x - this.transform.position.x) * this._speed.x * Time.deltaTime,Mathf.Sign(this._endPos.y - this.transform.position.y) * this._speed.y * Time.deltaTime,Mathf.Sign(this._endPos.z - this.transform.position.z) * this._speed.z * Time.deltaTime);

      GameObject[] array = FindObjectsOfType (typeof(GameObject)) as GameObject[];
      foreach(GameObject go in array) {
        if (null == go) {
          continue;
        }
        go.SendMessage(this.onDragMessage,SendMessageOptions.DontRequireReceiver);
      }
    }
    /// <summary>
    /// Returns false while no Hand has woken yet.
    /// </summary>
    public static bool IsHandActive() {
      if(null == instance) {
        return false;
      }
      return instance.IsEnabledHand();
    }
    public bool IsEnabledHand () {
      return this._isEnabledHand;
    }
  }
}
