/*
 * Shows a speech bubble that follows a target object. SetDialog must run first: it caches the
 * parent canvas, fills in the text, stores the target and the side, and schedules the whole canvas
 * for destruction. Each FixedUpdate then moves the bubble. On a screen-space overlay canvas it
 * sets an anchored UI offset. On a world-space canvas it sets a world position and turns the
 * canvas toward the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatPanel : MonoBehaviour
{
    public string Text;
    public PositionSet current_set;
    public Transform _object;
    public float distance;
    /// <summary>
    /// Target position in viewport space, 0 to 1 across the screen, refreshed each step before
    /// WorldPosition reads it.
    /// </summary>
    Vector3 ViewportPosition;
    RectTransform CanvasRect;
    public Text _text;
    void Start()
    {
        
    }
    public void  SetDialog(string story,GameObject target,PositionSet stringPosition,int DestoryTime)
    {
         //#Initialize
        CanvasRect = transform.parent.GetComponent<RectTransform>();
        // Shrinks the parent canvas so that, on a world-space canvas, a layout 100 units wide
        // becomes 0.6 world units wide.
        CanvasRect.localScale = new Vector3(0.006f, 0.006f, 0.006f);
        _text.text = story;
        _object = target.transform;
        current_set = stringPosition;
        // Destroys the parent canvas, and this panel with it, DestoryTime seconds later.
        Destroy(CanvasRect.gameObject, DestoryTime);
    }
	void FixedUpdate ()
    {
        //#Update Message Position
        if (_object != null)
        {
            // CanvasRect is only assigned in SetDialog, so a target must not be set before that
            // call.
            if (CanvasRect.GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceOverlay)
            {
                ViewportPosition = Camera.main.WorldToViewportPoint(_object.position);
                GetComponent<RectTransform>().anchoredPosition = WorldPosition(current_set);

            }
            else if (CanvasRect.GetComponent<Canvas>().renderMode == RenderMode.WorldSpace)
            {
                // Here distance is in world units, while in the overlay branch the same field is a
                // fraction of the screen.
                CanvasRect.position = Position(current_set);
                CanvasRect.transform.LookAt(Camera.main.transform);
            }
        }
    }

    private Vector3 Position(PositionSet set)
    {
        switch (set)
        {
            case PositionSet.left:
                return new Vector3(_object.position.x , _object.position.y +distance , _object.position.z);
            case PositionSet.right:
                return new Vector3(_object.position.x, _object.position.y + distance, _object.position.z);
            case PositionSet.up:
                return new Vector3(_object.position.x , _object.position.y + distance, _object.position.z );
            case PositionSet.down:
                return new Vector3(_object.position.x, _object.position.y - distance, _object.position.z);
            default:
                return Vector2.zero;
        }
    }
    /// <summary>
    /// Turns the viewport point into an offset from the canvas centre, shifted by distance as a
    /// viewport fraction. Example: viewport (0.5, 0.5) on a 1920x1080 canvas with up and distance
    /// 0.1 gives x = 0.5*1920 - 960 = 0 and y = 0.6*1080 - 540 = 108.
    /// </summary>
    private Vector2 WorldPosition(PositionSet set)
    {
        switch (set)
        {
            case PositionSet.left:
                return new Vector2((((ViewportPosition.x - distance) * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), (((ViewportPosition.y) * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));

            case PositionSet.right:
                return new Vector2((((ViewportPosition.x + distance) * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), (((ViewportPosition.y) * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));

            case PositionSet.up:
                return new Vector2((((ViewportPosition.x ) * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), (((ViewportPosition.y + distance) * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));
            case PositionSet.down:
                return new Vector2((((ViewportPosition.x ) * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), (((ViewportPosition.y - distance) * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));

            default:
                return Vector2.zero;
        }
    }
}
