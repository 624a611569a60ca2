/*
 * Keeps a camera-facing hand under the mouse at z 1, shifted by moveX and moveY. One instance
 * shows while the button is held and another while it is not.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	public float moveX;
	public float moveY;
	public float handSetResolutionX = 800f;
	public float handSetResolutionY = 1280f;
  public bool standardPointer = true;
	public Camera myCamera;
  public GameObject handClick;
  public GameObject handTop;
  
  public bool iAmHandClick = false;
	// Use this for initialization
	void Start () {
    if(iAmHandClick){
      // Parks the pressed-state hand far away until the button is first pressed.
      this.transform.position = new Vector3(99999f,99999f,99999f);
    }
    if(!standardPointer){
      Cursor.visible = false;
    }
	}

	// Update is called once per frame
	void Update () {
		if(myCamera != null)
		{
			transform.rotation = myCamera.transform.rotation * Quaternion.Euler (90,180,0);
			
			float a = 99999;
			float b = 99999;

      // Follows the pointer only when the button state matches this instance's role; otherwise it
      // is sent to 99999.
      if((Input.GetMouseButton(0) && iAmHandClick) || (!Input.GetMouseButton(0) && !iAmHandClick)) {
        Vector3 m_ScreenPoint = myCamera.ScreenToWorldPoint(Input.mousePosition);
        
        a = m_ScreenPoint.x + moveX;
        b = m_ScreenPoint.y + moveY;
      }

			transform.position = new Vector3(a, b, 1);
		}
	}
}
