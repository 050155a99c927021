// Stand-in for TextMesh Pro (namespace TMPro): TextMeshPro keeps its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
    }
}
