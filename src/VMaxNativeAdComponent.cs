/*
 * Displays a native ad icon on a UI Button and reports whether the ad loaded. Initialize must come
 * first because it stores the button, plugin and parser and adds a VMaxNativeUtil downloader to
 * the main camera. OnAdCached passes the ad JSON to the parser with a new VmaxNativeAd, and
 * setting that ad's image url starts a download. ImageCount tracks pending downloads; when it
 * reaches zero, the click handler is wired and AdViewDidCacheAd fires, while a null url or failed
 * download raises the failure event. While canTrackImpression is set, Update checks once per
 * second whether the icon lies inside the canvas and faces it.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(CanvasRenderer))]

[DisallowMultipleComponent]
public class VMaxNativeAdComponent : MonoBehaviour
{	
	/// <summary>
	/// This is the button's Image, which the downloader replaces the sprite of.
	/// </summary>
	[HideInInspector]public Image iconImageSprite;
	[HideInInspector]public Button iconButton;
	/// <summary>
	/// It is captured only if still null, so it keeps the sprite from the first Initialize and is
	/// restored when a url is null.
	/// </summary>
	[HideInInspector]public Sprite originalImageSprite;

	private Vector3 position;
	private Vector2 size;
	private RectTransform rectTransform;
	private Canvas canvas;
	private Camera renderingCamera;

	/// <summary>
	/// Starting both events with empty delegates lets them be raised without a null check.
	/// </summary>
	public event EventHandler<EventArgs> AdViewDidCacheAd = delegate{};
	public event EventHandler<EventArgs> AdViewDidFailedToCacheAd = delegate {};

	private VMaxNativeUtil vmaxNativeUtil;
	/// <summary>
	/// The icon counts as viewable only if its forward vector is within this many degrees of the
	/// canvas forward vector.
	/// </summary>
	private const float MIN_ROTATION_ANGLE = 60f; // Related to viewability.

	[HideInInspector]
	public VMAXPlugin adref;

	private void OnEnable() {
		canvas = GetComponentInParent<Canvas> ();
		rectTransform = GetComponent<RectTransform> ();
	}
	// 1 sec
	private float IMPRESSION_INTERVAL = 1f;
	private void StartTrackingImpression()
	{
	}

	private float nextImpressionCheckInterval = 0;
	private bool canTrackImpression; // Should we track the viewability i.e has impression been fired.
    private void Update()
    {
		// Starting at 0, the first check runs on the first Update with tracking on, then at most
		// once per IMPRESSION_INTERVAL. For example, a check at Time.time 3.2 schedules the next
		// for 4.2.
		if(canTrackImpression && nextImpressionCheckInterval < Time.time)
		{
			// Modifying the interval again after elapsed time has passed.
			nextImpressionCheckInterval = Time.time + IMPRESSION_INTERVAL; 

			// This is an expensive step, so better to do it in time interval and not in every Update call.
			if(canvas == null)
			{
				canvas = GetComponentInParent<Canvas> ();
				rectTransform = GetComponent<RectTransform> ();
			}

			if (canvas.renderMode == RenderMode.ScreenSpaceOverlay) {
				ImpressionCheckForScreenSpaceOverlay();
			}
			else {
				// A non-overlay canvas without a world camera falls back to Camera.main for the
				// screen projection.
				if (canvas.worldCamera == null) {
					renderingCamera = Camera.main;
				}
				else {
					renderingCamera = canvas.worldCamera;
				}
				ImpressionCheckForScreenSpaceCamera(renderingCamera);
			}
		}
    }

	/// <summary>
	/// Returns this so calls can be chained. Each call adds one more VMaxNativeUtil to the main
	/// camera's GameObject.
	/// </summary>
	public VMaxNativeAdComponent Initialize(VMAXPlugin adref,Button iconButton,IResponseParser responseParser)
	{
		this.iconButton = iconButton;
		this.adref = adref;
		Debug.Log ("***" + adref);
		iconImageSprite = iconButton.image;
		if (originalImageSprite == null) {
			originalImageSprite = iconButton.image.sprite;
		}
		this.responseParser = responseParser;
		vmaxNativeUtil = Camera.main.gameObject.AddComponent<VMaxNativeUtil>();
		return this;
	}
	private void HandleClick()
	{
		Debug.Log ("Clicked!!");
		adref._onIconClicked ();
	}

    private void OnPostRenderedScreenSpaceOverlay(Camera cam) {
		ImpressionCheckForScreenSpaceOverlay();
	}
	
    /// <summary>
    /// Uses the rect's position as the centre and tests two corners. For position (100,100) and
    /// size (50,20), it checks (125,110) and then (75,90), and both must lie in the canvas pixel
    /// rect.
    /// </summary>
    private void ImpressionCheckForScreenSpaceOverlay()
    {
		position = rectTransform.position;
		size = rectTransform.rect.size;
		if (canvas.pixelRect.Contains(new Vector2(position.x + size.x / 2, position.y + size.y / 2))) { // Vertices are greater than screen size from top
			if (canvas.pixelRect.Contains(new Vector2(position.x - size.x / 2, position.y - size.y / 2)) && Vector3.Angle(transform.forward, canvas.transform.forward) < MIN_ROTATION_ANGLE) { // Vertices are lesser than screen size from bottom
				// View ability done.
				canTrackImpression = false;
			}
		}
	}
	
    private void OnPostRenderedScreenSpaceCamera(Camera cam) {
		ImpressionCheckForScreenSpaceCamera(cam);
	}
	
	private void ImpressionCheckForScreenSpaceCamera(Camera cam)
    {
		// The world position is projected to screen space first, then the same two-corner and
		// angle test is applied.
		position = renderingCamera.WorldToScreenPoint(rectTransform.position);
		size = rectTransform.rect.size;

		if (canvas.pixelRect.Contains(new Vector2(position.x + size.x / 2, position.y + size.y / 2))) {
			if (canvas.pixelRect.Contains(new Vector2(position.x - size.x / 2, position.y - size.y / 2)) && Vector3.Angle(transform.forward, canvas.transform.forward) < MIN_ROTATION_ANGLE) { // Vertices are lesser than screen size from bottom
				canTrackImpression = false; // View ability done.
			}
		}
	}

	private VmaxNativeAd nativeAd;
	private IResponseParser responseParser = null;

	public void OnAdCached(VMAXPlugin adref, string nativeAdJson)
	{
		this.adref = adref;
		Debug.Log("***2"+adref);
		Debug.Log("nativeAdJson: "+nativeAdJson);
		// Each call builds a new VmaxNativeAd bound to this component and leaves all parsing to
		// responseParser.
		responseParser.OnResponseParse (adref,new VmaxNativeAd(this), nativeAdJson);
	}
	public const string imageIcon = "imageIcon";
	public const string imageurl = "imageurl";
	
	private void ParseJson(string json)
	{
		nativeAd = new VmaxNativeAd(this);
		JSONNode rootNode = JSONNode.Parse(json);
		// The url is assigned before width and height, and its setter starts the download or the
		// failure path immediately.
		nativeAd.iconImage.url = (string)rootNode[imageIcon][imageurl];
		nativeAd.iconImage.width = rootNode[imageIcon]["width"].AsInt;
		nativeAd.iconImage.height =  rootNode[imageIcon]["height"].AsInt;
	}
	/// <summary>
	/// This is the number of pending downloads: DownloadImage adds one and OnDownLoadComplete
	/// subtracts one.
	/// </summary>
	public int ImageCount = 0;

	public void DownloadImage(string url,Image image)
	{
		Debug.Log ("*** Downloading" + (ImageCount = ImageCount + 1) );
		vmaxNativeUtil.downloadImg(this, url, image);
	}

	/// <summary>
	/// With two downloads, ImageCount goes 2 → 1 on the first success, which does nothing. It then
	/// goes 1 → 0 on the second, which wires the click and raises AdViewDidCacheAd.
	/// </summary>
	public void OnDownLoadComplete(Sprite sprite)
	{
		// A failed download is no longer pending: it removes the click listeners and raises the
		// failure event.
		if (sprite == null) {
			ImageCount = ImageCount - 1;
			iconButton.onClick.RemoveAllListeners ();
			AdViewDidFailedToCacheAd(this,EventArgs.Empty);
		} else if((ImageCount=ImageCount-1) == 0){
			
			StartTrackingImpression();
			Debug.Log ("***3"+adref);
			// Clearing listeners before adding one keeps repeated successes from stacking click
			// handlers.
			iconButton.onClick.RemoveAllListeners ();
			iconButton.onClick.AddListener (() => HandleClick ());
			AdViewDidCacheAd(this,EventArgs.Empty);
		}
	}
	public void ThrowFailedToLoadAd()
	{
		// VmaxNativeImage calls this when its url is set to null.
		AdViewDidFailedToCacheAd(this,EventArgs.Empty);
	}
}
/// <summary>
/// Wraps the icon image and ties it to the component that will download and display it.
/// </summary>
public class VmaxNativeAd
{
	private VMaxNativeAdComponent context;
	public VmaxNativeImage iconImage;

	private VmaxNativeAd()
	{

	}

	public VmaxNativeAd(VMaxNativeAdComponent context)
	{
		this.context = context;
		iconImage = new VmaxNativeImage (context);
	}
}

public class VmaxNativeImage
{
	private VMaxNativeAdComponent context;
	private string _url;

	public int width;
	public int height;

	private VmaxNativeImage()
	{
		
	}
	public VmaxNativeImage(VMaxNativeAdComponent context)
	{
		this.context = context;
	}
	/// <summary>
	/// Setting a non-null url downloads into iconImageSprite, but only if it exists. Setting null
	/// restores the original sprite, clears click listeners and raises the failure event.
	/// </summary>
	public string url {
		get{return _url;}
		set {
			_url = value;
			if(_url != null){
				if(context.iconImageSprite!=null)
					context.DownloadImage(value,context.iconImageSprite);
			}
			else{
				context.iconButton.image.sprite = context.originalImageSprite;
				context.iconButton.onClick.RemoveAllListeners ();
				context.ThrowFailedToLoadAd();
			}
		}
	}
}
