/*
 * Moves ScrollObject's local y within ScrollMinY..ScrollMaxY in response to a one-finger vertical
 * drag, then lets it keep gliding after release with a speed that fades to zero. Update checks the
 * touch phase each frame. Began resets the state, Moved applies the finger's delta, and Ended
 * records the release speed and time. Any frame without exactly one touch runs the inertia step.
 */
using System;

using UnityEngine;

[ExecuteInEditMode]
[Serializable]
public class GUITouchScrollJS : MonoBehaviour
{
    int selected = -1;
    float scrollVelocity;
    float timeTouchPhaseEnded;
    float previousDelta;
    float inertiaDuration = 1.5f;

    public Vector2 scrollPosition;
    public GameObject ScrollObject;

    public int ScrollMinY;
    public int ScrollMaxY;

    public virtual void Start()
    {
        scrollPosition.y = -167;
    }

    public virtual void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                selected = TouchToRowIndex(touch.position);
                previousDelta = 0;
                scrollVelocity = 0;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                selected = -1;
                previousDelta = 0;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                selected = -1;
                previousDelta = touch.deltaPosition.y;
                // The stored position is clamped before the delta is added, so it can overshoot by
                // one frame's delta. At max 100 with a delta of 10 it becomes 110, while the
                // object itself stays clamped at 100.
                if (scrollPosition.y <= ScrollMinY) scrollPosition.y = ScrollMinY;
                if (scrollPosition.y >= ScrollMaxY) scrollPosition.y = ScrollMaxY;
                scrollPosition.y += touch.deltaPosition.y;
                float yPos = Mathf.Clamp(scrollPosition.y, ScrollMinY, ScrollMaxY);
                Vector3 lp = ScrollObject.transform.localPosition;
                lp.y = yPos;
                ScrollObject.transform.localPosition = lp;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // A tap with no Moved phase keeps selected at 0 from TouchToRowIndex, so no
                // inertia starts.
                if (selected > -1) return;

                scrollVelocity = touch.deltaPosition.y / touch.deltaTime;
                timeTouchPhaseEnded = Time.time;
            }
        }
        else
        {

            selected = -1;
            if (scrollVelocity != 0) // Kinetic movement
            {
                float t = Time.time;
                t -= timeTouchPhaseEnded;
                t /= inertiaDuration;
                // Lerp clamps t to 1, so the speed reaches zero 1.5 s after release; a 600/s
                // release gives 300/s at 0.75 s.
                float currentVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                scrollPosition.y += currentVelocity * Time.deltaTime;
                // The object steps from its own current y, not from scrollPosition, which is left
                // unclamped here.
                float yPos = Mathf.Clamp(ScrollObject.transform.localPosition.y + currentVelocity * Time.deltaTime, ScrollMinY, ScrollMaxY);
                Vector3 lp = ScrollObject.transform.localPosition;
                lp.y = yPos;
                ScrollObject.transform.localPosition = lp;
                // t is already divided by inertiaDuration, so this reset happens 2.25 s after
                // release, well after the speed has reached zero.
                if (t >= inertiaDuration) scrollVelocity = 0;
            }
        }
    }
    public virtual int TouchToRowIndex(Vector2 touchPos)
    {
        float pos = Screen.height - touchPos.y;
        pos += scrollPosition.y;

        // Returns 0 whatever the touch position.
        return 0;
    }

    public virtual void Main()
    {
    }
}
