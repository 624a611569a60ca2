// Stand-in for NGUI's UILabel: the text and font size of a label widget.
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text = "";
    public int fontSize = 16;
}
