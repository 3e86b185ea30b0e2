/*
 * Animates the mascot and turns it to face the right way. Its facing depends on the location and
 * the active side, and its walk animation follows the level manager's moving event, which it
 * subscribes to only while enabled.
 */
using UnityEngine;

public class Mascot : GameEntity
{
    /// <summary>
    /// Good side: 0° at the main location and 180° elsewhere. Villain mode reverses both.
    /// </summary>
    public void Initialize()
    {
        if (IsMainLocation())
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        if (InVillainMode())
        {
            if (IsMainLocation())
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }
    private void OnEnable()
    {
        GameManager.gameManager.levelManager.moving += Moving;
    }
    private void OnDisable()
    {
        GameManager.gameManager.levelManager.moving -= Moving;
    }
    /// <summary>
    /// Sets VelocityX to 3 while the level reports movement and to 0 otherwise.
    /// </summary>
    public override void Moving()
    {
        if (GetLevelManager().IsMoving())
        {
            animator.SetFloat("VelocityX", 3);
        }
        else
        {
            animator.SetFloat("VelocityX", 0);
        }
    }
}
