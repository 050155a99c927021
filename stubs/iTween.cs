// Stand-in for iTween (global namespace): only MoveTo, a linear move over the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;
    private bool moving;
    private bool finished;

    /// <summary>
    /// Moves target's transform.position linearly to position over time seconds, frame by frame;
    /// a new MoveTo on the same object restarts from where it is.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null || tween.finished) tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
        tween.elapsed = 0f;
        tween.moving = true;
        if (time <= 0f) tween.Finish();
    }

    void Update()
    {
        if (!moving) return;
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            Finish();
            return;
        }
        transform.position = Vector3.Lerp(from, to, elapsed / duration);
    }

    private void Finish()
    {
        transform.position = to;
        moving = false;
        finished = true;
        Destroy(this);
    }
}
