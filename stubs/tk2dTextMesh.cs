// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): a text that the host's show prints.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
