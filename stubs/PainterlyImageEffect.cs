// Stand-in for the Painterly image effect (a camera post-processing component): a component with no
// behaviour, since the renderer is not rebuilt.
// Only the members that the scripts, the other stand-ins or the host call.
using UnityEngine;

public class PainterlyImageEffect : MonoBehaviour
{
}
