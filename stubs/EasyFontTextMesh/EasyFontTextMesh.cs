// Stand-in for the EasyFont text mesh (not here): nothing is drawn; it holds the text's top colour.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public Color FontColorTop = Color.white;
}
