// Stand-in for the Painterly image effect (a camera post-processing component): a component with no
// behaviour, since the renderer is not rebuilt.
using UnityEngine;

public class PainterlyImageEffect : MonoBehaviour
{
}
