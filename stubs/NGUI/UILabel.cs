// Stand-in for NGUI's label (a UI library not to be had here): it holds the text it would draw.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}
