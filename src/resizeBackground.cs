/*
 * Rescales a background's x and z once at start by the ratio of screen aspect to design aspect,
 * leaving y as it is.
 */
using UnityEngine;

public class resizeBackground : MonoBehaviour {

  public int calcHeight = 800;
  public int calcWidth = 480;
  public bool bestFit = true;
	// Use this for initialization
	void Start () {
    // A 480x800 design gives 0.6 and a 1080x1920 screen gives 0.5625, so a scale of 10 becomes 10
    // / 0.6 * 0.5625 = 9.375.
    float wa = (float) this.calcWidth / (float) this.calcHeight;
    float sa = (float) Screen.width / (float) Screen.height;
    float newScaleX =  this.gameObject.transform.localScale.x / wa * sa;
    float newScaleZ =  this.gameObject.transform.localScale.z / wa * sa;
    if(bestFit) {
      // With bestFit, screens wider than the design keep the original scale, and only narrower
      // ones are shrunk.
      if(wa < sa) {
        newScaleX =  this.gameObject.transform.localScale.x;
        newScaleZ =  this.gameObject.transform.localScale.z;
      }else{
        newScaleX =  this.gameObject.transform.localScale.x / wa * sa;
        newScaleZ =  this.gameObject.transform.localScale.z / wa * sa;
      }
    }
    this.gameObject.transform.localScale = new Vector3 (newScaleX, this.gameObject.transform.localScale.y, newScaleZ);
	}
}
