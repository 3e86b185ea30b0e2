/*
 * Adapts a UI canvas to the camera's aspect ratio once, in Awake. In normal mode it picks a taller
 * CanvasScaler reference resolution for narrower screens. In adjuster mode it moves a
 * RectTransform to coords, but only on the narrowest class of screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICanvasScaler : MonoBehaviour
{
    public RectTransform rectTransform;

    public bool adjuster;
    public Camera newCamera;
    public Vector2 coords;

    void Awake()
    {
        // A CanvasScaler must sit on the same object, but it is used only when adjuster is false.
        var canvasScaler = GetComponent<CanvasScaler>();

        if(!adjuster){
            switch (GetAspectRatio(newCamera))
            {
                case AspectRatio.Normal:
                    canvasScaler.referenceResolution = new Vector2(900, 1420);
                    break;
                case AspectRatio.Pixel:
                    canvasScaler.referenceResolution = new Vector2(900, 1600);
                    break;
                case AspectRatio.iPhonex:
                    canvasScaler.referenceResolution = new Vector2(900, 1750);
                    break;
            }
        } else {
            switch (GetAspectRatio(newCamera))
            {
                case AspectRatio.Normal:
                    break;
                case AspectRatio.Pixel:
                    break;
                case AspectRatio.iPhonex:
                    // Only the narrowest screens are repositioned; the other classes keep their
                    // authored position.
                    rectTransform.anchoredPosition = coords;
                    break;
            }
        }
    }

    public AspectRatio GetAspectRatio(Camera newCamera)
    {
        // Aspect is width divided by height. For example, 1080×2340 gives about 0.4615 and maps to
        // iPhonex, 1080×2160 gives 0.5 and maps to Pixel, and 9:16 (0.5625) maps to Normal.
        if (newCamera.aspect <= .465f)
            return AspectRatio.iPhonex;
        else if (newCamera.aspect <= .5f )
            return AspectRatio.Pixel;

        return AspectRatio.Normal;
    }

}
