// Stand-in for TextMesh Pro (namespace TMPro): TextMeshPro keeps its text.
// Only the members that the scripts, the other stand-ins or the host call.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
    }
}
