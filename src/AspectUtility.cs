using UnityEngine;

// Always apply this script to the Main Camera so that it renders everything during editing.
// During runtime it changes the camera rect, but the background camera setup remains correct.

public class AspectUtility : MonoBehaviour
{
	private static Camera cam;
	private static Camera backgroundCam;
	private float oldScreenWidth;
	private float oldScreenHeight;
	private bool isFullscreen;
	
	// Change this to change the wanted aspect ratio. 16:9 by default.
	private static float wantedAspectRatio = 16.0f / 9.0f;
	
	void Awake()
	{
		cam = camera;
		
		// If this script is attached to a background camera, default to the main camera.
		if (!cam)
			cam = Camera.main;
		
		// Return and throw an error if the camera isn't set anywhere in the hierarchy.
		if (!cam)
		{
			Debug.LogError("No camera available");
			return;
		}
		
		SetCamera();
	}
	
	/// <summary>
	/// Only one of width, height or fullscreen is recorded per frame; when two change together the
	/// others are caught on the following frames, each causing another SetCamera.
	/// </summary>
	void Update()
	{
		// Change the resolution or screen mode in any way? Update the camera viewport and reset the background camera.
		if (Screen.width != oldScreenWidth)
		{
			oldScreenWidth = Screen.width;
			SetCamera();
		}
		else if (Screen.height != oldScreenHeight)
		{
			oldScreenHeight = Screen.height;
			SetCamera();
		}
		else if (Screen.fullScreen != isFullscreen)
		{
			isFullscreen = Screen.fullScreen;
			SetCamera();
		}
	}
	
	public static void SetCamera()
	{
		// Get current aspect ratio
		var screenAspectRatio = (float)Screen.width / Screen.height;

		// Both ratios are truncated to two decimals before comparing, so a screen within about
		// 0.01 of 16:9 (e.g. 1366x768 gives 1.778 against 1.777) is treated as an exact match with
		// no bars.
		if ((int)(screenAspectRatio*100)/100.0f == (int)(wantedAspectRatio*100)/100.0f)
		{
			// if the current and wanted ratio are the same, then the current camera covers the whole screen.
			cam.rect = new Rect(0, 0, 1, 1); // default

			// if there is a background camera, destroy it.
			if (backgroundCam) {Destroy(backgroundCam.gameObject);}
			return;
		}
		else if (screenAspectRatio > wantedAspectRatio)
		{
			// The current aspect ratio is wider than expected. Make the camera render with a viewport slightly narrower than its own size, adding letterbox in both sides (if the aspect ratio is wider, pillarbox if taller).
			float viewportWidth = 1.0f - (wantedAspectRatio / screenAspectRatio);
			cam.rect = new Rect(viewportWidth / 2.0f, 0.0f, 1.0f - viewportWidth, 1.0f);
		}
		else // The current aspect ratio is narrower than wanted.
		{
			// Example: at 4:3 (1.333) the height loss is 1 - 1.333/1.777 = 0.25, giving bars of
			// 0.125 at top and bottom.
			float viewportHeight = 1.0f - (screenAspectRatio / wantedAspectRatio);
			cam.rect = new Rect(0.0f, viewportHeight / 2.0f, 1.0f, 1.0f - viewportHeight);
		}
		
		// If a background camera doesn't exist yet, create it.
		if (!backgroundCam)
		{
			// Make a new camera behind the normal camera which displays black; otherwise the unused space looks stretched due to the forced aspect ratio.
			backgroundCam = new GameObject("BackgroundCam",typeof(Camera)).camera;
			// The lowest depth makes it draw first, beneath every other camera; a culling mask of
			// 0 renders no objects, so it only clears the bars to black.
			backgroundCam.depth = int.MinValue;
			backgroundCam.clearFlags = CameraClearFlags.SolidColor;
			backgroundCam.backgroundColor = Color.black;
			backgroundCam.cullingMask = 0;
		}
	}
	
	/// <summary>
	/// The properties below convert the viewport rect into pixels, so UI and input code can work
	/// inside the letterboxed area.
	/// </summary>
	public static int screenHeight
	{
		get {return (int)(Screen.height * cam.rect.height);}
	}
	
	public static int screenWidth
	{
		get {return (int)(Screen.width * cam.rect.width);}
	}
	
	public static int xOffset
	{
		get {return (int)(Screen.width * cam.rect.x);}
	}
	
	public static int yOffset
	{
		get {return (int)(Screen.height * cam.rect.y);}
	}
	
	public static Rect screenRect
	{
		get{return new Rect(cam.rect.x * Screen.width, cam.rect.y * Screen.height, cam.rect.width * Screen.width, cam.rect.height * Screen.height);}
	}
	
	/// <summary>
	/// Shifts the mouse position so (0,0) is the corner of the visible viewport and not of the full
	/// screen.
	/// </summary>
	public static Vector3 mousePosition
	{
		get
		{
			Vector3 temp = Input.mousePosition;
			temp.y -= (int)(cam.rect.y * Screen.height);
			temp.x -= (int)(cam.rect.x * Screen.width);
			return temp;
		}
	}
	
	public static Vector2 guiMousePosition
	{
		get
		{
			// Event.current is only non-null during OnGUI, so this property can only be read from
			// GUI code.
			Vector2 temp = Event.current.mousePosition;
			temp.y = Mathf.Clamp(temp.y, cam.rect.y * Screen.height, cam.rect.y * Screen.height + cam.rect.height * Screen.height);
			temp.x = Mathf.Clamp(temp.x, cam.rect.x * Screen.width, cam.rect.x * Screen.width + cam.rect.width * Screen.width);
			return temp;
		}
	}
}
