/*
 * Frames the scene by setting a target position and orthographic size for the current location,
 * then easing the camera toward them each frame. UpdateCamera picks the targets, and Cheat.Toggle
 * calls it again so the upside-down cheat takes effect. Start adds extra size on narrow screens.
 */
using UnityEngine;

public class CameraManager : GameClass
{
    public Camera mainCamera;
    public Transform cameraHolder;

    public Vector3 targetDestination = new Vector3(0, 0, 0);
    public float targetSize = 0;
    /// <summary>
    /// Extra size added on top of targetSize; Start sets it to 2.5 for tall, narrow aspect ratios.
    /// </summary>
    float targetSizeModification = 0;

    private void Start()
    {
		switch (GetAspectRatio (mainCamera)) {
		case AspectRatio.iPhonex:
		case AspectRatio.Pixel:
			targetSizeModification = 2.5f;
			break;
		}
    }

	public AspectRatio GetAspectRatio(Camera newCamera)
	{
		// Aspect is width over height, so 0.5 or less means a screen at least twice as tall as it
		// is wide.
		if (newCamera.aspect <= 0.465f) 
		{
			return AspectRatio.Pixel;
		} else if (newCamera.aspect <= 0.5f) 
		{
            return AspectRatio.Pixel;
        } else 
		{
			return AspectRatio.Normal;
		}
	}

    public void MoveMainCamera(Vector3 newPosition)
    {
        targetDestination = newPosition;
    }

    public void UpdateCamera()
    {
        if (GetCheatManager().GetCheatByID(CheatID.CheatUpsideDown).IsCheatActive())
        {
            mainCamera.transform.eulerAngles = new Vector3(0, 0, 180);
            mainCamera.transform.localPosition = new Vector3(0, 5, 0);
        }
        else
        {
            mainCamera.transform.eulerAngles = new Vector3(0, 0, 0);
            mainCamera.transform.localPosition = new Vector3(0, 0, 0);
        }

        if (IsMainLocation())
        {
            int heroCount = GetEntityManager().GetAcitveHeroNumber();
            // Size and offset scale with the number of active heroes. For example, four heroes
            // give size 4.2 + 1 = 5.2 and, outside villain mode, position (-0.2, -1.9, -15).
            // Villain mode mirrors the x offset to 0.2.
            targetSize = 4.2f + (heroCount * 0.25f);
            if (InVillainMode())
            {
                MoveMainCamera(new Vector3(-0.6f + (heroCount * 0.2f), -1.5f + (-0.1f * heroCount), -15));
            }
            else
            {
                MoveMainCamera(new Vector3(0.6f + (heroCount * -0.2f), -1.5f + (-0.1f * heroCount), -15));
            }
        }
        else
        {
            if (IsBattleLocation())
            {
                targetSize = 7f;
                MoveMainCamera(new Vector3(2.1f, -2.5f, -15));
            }
            else
            {
                targetSize = 5.7f;
                MoveMainCamera(new Vector3(-1.2f, -1.75f, -15));
            }
        }
    }

    private void Update()
    {
        // Each frame closes Time.deltaTime × 4 of the remaining gap, so moves slow down as they
        // near the target instead of snapping to it.
        cameraHolder.position = Vector3.Lerp(cameraHolder.position, targetDestination, Time.deltaTime * 4);
        mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, (targetSize + targetSizeModification), Time.deltaTime * 4);
    }
}
