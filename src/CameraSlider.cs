/*
 * Drives a horizontal swipe carousel by moving this object along x over slots spaced fixedDistance
 * apart, one slot per shop character. IntialSlider places it on the focused slot, sets the right
 * bound and starts a per-frame loop. While a press is held (OnMouseDown sets active), that loop
 * moves x against the first touch's horizontal delta, asks CharacterShopController to rescale
 * characters, and commits the next slot whenever a full slot is crossed. OnMouseUp picks the slot
 * to snap to and runs a glide coroutine that commits the focus and settles scales, while
 * LateUpdate clamps x to the slider range every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraSlider : MonoBehaviour
{

    /// <summary>
    /// Spacing between character slots in world units; slot i sits at x = i * fixedDistance here
    /// and in CharacterShopController's layout.
    /// </summary>
    public float fixedDistance = 4;
    public float speedSlider = 2;
    public float sensitive = 0.3f; // 30% distance of charater position from each other

    CharacterShopController characterShopController;
    /// <summary>
    /// Handle of the running drag loop, kept so it can be stopped before a new one starts and two
    /// loops never run together.
    /// </summary>
    IEnumerator ienumProcessSlider;
    /// <summary>
    /// Handle of the snap glide started on release; a new press stops it so dragging takes over at
    /// once.
    /// </summary>
    IEnumerator ienumFocusCharacter;
    /// <summary>
    /// x of the slot the current drag is measured from; it moves one slot at a time as the drag
    /// crosses slots.
    /// </summary>
    float lastPostionX;
    Vector3 lastMousePosition;
    Vector3 distance;
    bool active = false;
    /// <summary>
    /// Right bound of the slider, the x of the last slot; it is set in IntialSlider, so clamping
    /// before that call pins x to 0.
    /// </summary>
    float limited;

    void Awake()
    {
        characterShopController = FindObjectOfType<CharacterShopController>();
    }


    public void StopMoveCamera()
    {
        if (ienumProcessSlider != null)
        {
            StopCoroutine(ienumProcessSlider);
        }
    }

    public void ResumeMoveCamera()
    {
        // Stops any existing loop first so only one drag loop runs, then starts a fresh one.
        if (ienumProcessSlider != null)
        {
            StopCoroutine(ienumProcessSlider);
        }
        ienumProcessSlider = CoroutineSliderProcess();
        StartCoroutine(ienumProcessSlider);
    }

    /// <summary>
    /// Needs the characters to exist first: puts the camera on the focused slot and sets the bound,
    /// e.g. 5 characters at spacing 4 give limited 16, and focus 2 starts at x 8.
    /// </summary>
    public void IntialSlider(int numberCharacter, int focusCharacter)
    {
        transform.position = new Vector3(focusCharacter * fixedDistance, transform.position.y, transform.position.z);
        limited = (numberCharacter - 1) * fixedDistance;
        if (ienumProcessSlider != null)
        {
            StopCoroutine(ienumProcessSlider);
        }
        ienumProcessSlider = CoroutineSliderProcess();
        StartCoroutine(ienumProcessSlider);
    }

    void OnMouseDown()
    {
        if (ienumFocusCharacter != null)
        {
            StopCoroutine(ienumFocusCharacter);
        }

        lastPostionX = transform.position.x;
        // Snaps the start point down to a slot, e.g. x 9.5 at spacing 4 gives (int)2.375 = 2, so
        // 8; x is not negative after LateUpdate's clamp, so the truncation acts as a floor.
        lastPostionX = (int)(lastPostionX / fixedDistance) * fixedDistance; 
        active = true;
        lastMousePosition = Input.mousePosition;
    }

    IEnumerator CoroutineSliderProcess()
    {
        while (true)
        {
            float _del = 0f;

            // Only the first touch counts; with no touch the delta stays 0 and the camera holds
            // still.
            if (Input.touchCount > 0)
            {
                _del = Input.GetTouch(0).deltaPosition.x;
            }
            if (active)
            {
                // Scales the pixel delta to a 1920-wide reference, e.g. ratio 2 on a 960-pixel
                // screen, so a swipe across the same fraction of the screen moves the camera
                // equally on any width.
                float ratio = 1920.0f / Screen.width;
                // Subtracting the delta moves the camera against the finger; the two-argument
                // Vector3 sets z to 0 until LateUpdate sets it back to 1.
                transform.position = new Vector3(transform.position.x - _del * Time.deltaTime * ratio * speedSlider, transform.position.y);
                float distance = Mathf.Abs(transform.position.x - lastPostionX);
                    // Passes the signed offset from the start slot so the controller can pick the
                    // neighbour and blend both scales.
                    characterShopController.ScaleWhenTouch(transform.position.x - lastPostionX);

                // Crossing a whole slot moves the start point one slot in the drag direction, e.g.
                // start 4 and x 8.3 at spacing 4 give 8, clamped to the slider range, and commits
                // the neighbour as focus.
                if (Mathf.Abs(transform.position.x - lastPostionX) > fixedDistance)
                {
                    lastPostionX += Mathf.Sign(transform.position.x - lastPostionX) * fixedDistance;
                    lastPostionX = Mathf.Clamp(lastPostionX, 0, limited);
                    characterShopController.FocusWhenTouch();
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Runs after the drag loop and the glide each frame, so whatever they set is pulled back into
    /// [0, limited] before rendering, with z forced to 1.
    /// </summary>
    void LateUpdate()
    {
        lastMousePosition = Input.mousePosition;
        // limited slider
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, 0, limited), transform.position.y, 1);
    }


    void OnMouseUp()
    {
        // sesitive distance moving in order to focus
        if (Mathf.Abs(transform.position.x - lastPostionX) > fixedDistance * sensitive)
        {
            // Past the threshold (sensitive * fixedDistance, 0.3 * 4 = 1.2 units by default) the
            // target is the adjacent slot in the drag direction; otherwise the camera returns to
            // the start slot.
            ienumFocusCharacter = CoroutineLearpToTarget(new Vector3(lastPostionX + Mathf.Sign(transform.position.x - lastPostionX) * fixedDistance, transform.position.y), true);
        }
        else
        {
            ienumFocusCharacter = CoroutineLearpToTarget(new Vector3(lastPostionX, transform.position.y), false);
        }
        StartCoroutine(ienumFocusCharacter);
        // Clearing active stops the drag loop from moving the camera while the glide runs.
        active = false; 
    }

    /// <summary>
    /// Finds the target slot index by truncating x / fixedDistance and commits it through
    /// FocusWhenRelease. It then glides the camera at 10 units per second, scaling the target
    /// toward 1 and its neighbours toward scaleFactor at the same rate.
    /// </summary>
    IEnumerator CoroutineLearpToTarget(Vector3 targetLerp, bool changeFocus)
    {
        float _scaleFactor = characterShopController.scaleFactor;
        int _currentObjWillForcus = (int)(targetLerp.x / fixedDistance);
        characterShopController.FocusWhenRelease(_currentObjWillForcus);


        // GetCharacterInList returns null outside the list, so the end slots have one or no
        // neighbour, which the checks below skip.
        Transform _objWillFocus = characterShopController.GetCharacterInList(_currentObjWillForcus);
        Transform _objSide01 = characterShopController.GetCharacterInList(_currentObjWillForcus + 1);
        Transform _objSide02 = characterShopController.GetCharacterInList(_currentObjWillForcus - 1);

        Vector3 _scaleCurrentFocus = changeFocus == true ? new Vector3(_scaleFactor, _scaleFactor, 1) : new Vector3(1, 1, 1);
        Vector3 _scalePrepareFocus = changeFocus == true ? new Vector3(1, 1, 1) : new Vector3(_scaleFactor, _scaleFactor, 1);
            // Stops within 0.1 units; the final scales and position are then set exactly below.
            while (Mathf.Abs(transform.position.x - targetLerp.x) > 0.1f)
            {

                transform.position = Vector3.MoveTowards(transform.position, targetLerp, Time.deltaTime * 10);
                _objWillFocus.transform.localScale = Vector3.MoveTowards(_objWillFocus.transform.localScale, new Vector3(1, 1, 1), Time.deltaTime * 10); ;
                if (_objSide01)
                {
                    _objSide01.transform.localScale = Vector3.MoveTowards(_objSide01.transform.localScale, new Vector3(_scaleFactor, _scaleFactor, 1), Time.deltaTime * 10);
                }
                if (_objSide02)
                {
                    _objSide02.transform.localScale = Vector3.MoveTowards(_objSide02.transform.localScale, new Vector3(_scaleFactor, _scaleFactor, 1), Time.deltaTime * 10);
                }
                yield return null;
            }

        _objWillFocus.transform.localScale = new Vector3(1, 1, 1);
        if (_objSide01)
        {
            _objSide01.transform.localScale = new Vector3(_scaleFactor, _scaleFactor, 1);
        }

        if (_objSide02)
        {
            _objSide02.transform.localScale = new Vector3(_scaleFactor, _scaleFactor, 1);
        }

        transform.position = targetLerp;
    }

}
