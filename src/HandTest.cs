/*
 * Logs the three messages FenteRen.Hand broadcasts under its default names, to show that a sweep
 * reaches this object.
 */
using UnityEngine;

public class HandTest : MonoBehaviour {
  public void OnDownMessage() {
    Debug.Log(this.gameObject.name + ": On Down Message");
  }
  public void OnDragMessage() {
    Debug.Log(this.gameObject.name + ": On Drag Message");
  }
  public void OnUpMessage() {
    Debug.Log(this.gameObject.name + ": On Up Message");
  }
}
