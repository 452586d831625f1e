/*
 * Turns this UI element's anchored position into a world-space point that other code reads through
 * WorldPosition. Awake sets the root CanvasScaler to match width. OnEnable computes the point at
 * once and subscribes to RECACULATE_CANVAS so it can be recomputed later. The calculation converts
 * canvas units to screen pixels for the anchor's side, then projects those pixels through the main
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertCanvasToWorldSpace : MonoBehaviour
{
    public TypeGUI typeGui;

    private Vector2 worldPosition;
    public Vector2 WorldPosition
    {
        get{ return worldPosition;}
    }

    private CanvasScaler canvasScaler;

    /// <summary>
    /// Kept in a field so OnDisable can unregister the exact delegate instance that OnEnable
    /// registered.
    /// </summary>
    private System.Action<Component, object>
        OnReceiveEventRecaculateCavasRefer;

    private void Awake()
    {
        canvasScaler = transform.root.GetComponent<CanvasScaler>();
        // Matching width (weight 0) makes one canvas unit equal Screen.width /
        // referenceResolution.x pixels, the ratio CaculateWorldPosition depends on.
        canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        canvasScaler.matchWidthOrHeight = 0f;
    }

    private void OnEnable()
    {
        OnReceiveEventRecaculateCavasRefer
            = (sender,param) =>
        {
            CaculateWorldPosition();
        };

        EventGameHandleExtension
        .RegisterListener(this,
            EventID.RECACULATE_CANVAS,
            OnReceiveEventRecaculateCavasRefer);
        CaculateWorldPosition();
    }

    private void OnDisable()
    {
        EventGameHandleExtension
            .UnRegistListener(
                EventID.RECACULATE_CANVAS,
                OnReceiveEventRecaculateCavasRefer);
    }

    private void CaculateWorldPosition()
    {
        var rect = GetComponent<RectTransform>();
        worldPosition = rect.anchoredPosition;

        Vector2 screenSize =
            canvasScaler.referenceResolution;

        // Canvas height in reference units for the current aspect ratio: a 1280-wide reference on
        // a 1920x1080 screen gives 1080 * 1280 / 1920 = 720.
        float screenHeightReal =
            Screen.height * screenSize.x / Screen.width;
        screenSize = new Vector2(canvasScaler.referenceResolution.x,
                        screenHeightReal);
        float worldPositionOfScreenWidth = 0;
        // Only anchorMin is tested, and only against 0, 0.5 and 1; any other anchor leaves the
        // coordinate at 0. Center example: x = 100 gives 100 * 1920 / 1280 + 960 = 1110 pixels,
        // where Screen.width / 2 is integer division.
        if (rect.anchorMin.x == .5f) // center screen
        {
            worldPositionOfScreenWidth =
                (worldPosition.x * Screen.width) / screenSize.x
                + Screen.width / 2;
        }
        else if (rect.anchorMin.x == 0) // left screen
        {
            worldPositionOfScreenWidth
                = (worldPosition.x * Screen.width) / screenSize.x;
        }
        else if (rect.anchorMin.x == 1) // right screen
        {
            worldPositionOfScreenWidth
                = Screen.width + (worldPosition.x * Screen.width) / screenSize.x;
        }

        float worldPositionOfScreenHeight = 0;

        if (rect.anchorMin.y == .5f) // center screen
        {
            worldPositionOfScreenHeight =
                (worldPosition.y * Screen.height) / screenSize.y
                + Screen.height / 2;
        }
        else if (rect.anchorMin.y == 0) // bottom screen
        {
            worldPositionOfScreenHeight =
                (worldPosition.y * Screen.height) / screenSize.y;
        }
        else if (rect.anchorMin.y == 1) // top screen
        {
             worldPositionOfScreenHeight =
                Screen.height +
                (worldPosition.y * Screen.height) / screenSize.y;
        }

        this.worldPosition = new Vector3(worldPositionOfScreenWidth,
            worldPositionOfScreenHeight);

        // The depth is the camera's negated z, the distance to the z = 0 plane for a camera on the
        // negative z side. Assigning the result to the Vector2 field drops z. Camera.main needs a
        // camera tagged MainCamera.
        this.worldPosition =
            Camera.main.ScreenToWorldPoint(
                new Vector3(this.worldPosition.x, this.worldPosition.y,
                -Camera.main.transform.position.z));
    }
}
