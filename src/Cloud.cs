/*
 * Represents a background cloud that drifts across the sky at its own random speed, plus the
 * level's scroll speed while the level is moving. It destroys itself once it passes off screen or
 * when the game refreshes.
 */
using UnityEngine;

public class Cloud : GameClass 
{
    float speed = 0;

    private void Start()
    {
        speed = Random.Range(0.1f, 0.6f);
        float scaleMod = Random.Range(0.8f, 1f);
        transform.localScale = new Vector3(scaleMod, scaleMod, scaleMod);
    }

    void DestroyCloud()
    {
        Destroy(gameObject);
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so a game refresh removes the cloud; OnDisable drops the
        // handler so a destroyed cloud is not called.
        GameManager.gameManager.refreshGame += DestroyCloud;
    }

    void OnDisable()
    {
        GameManager.gameManager.refreshGame -= DestroyCloud;
    }

    void LateUpdate()
    {
        float modSpeed = 0;
        if (GetLevelManager().IsMoving())
        {
            modSpeed = GetLevelManager().GetMoveSpeed();
        }
        // Villain mode scrolls the opposite way, so clouds drift right and are removed past x 15
        // instead of drifting left and being removed past x -25.
        if (InVillainMode())
        {
            if (transform.position.x > 15)
            {
                Destroy(gameObject);
            }
            transform.Translate(Vector3.right * Time.deltaTime * (speed + modSpeed));
        }
        else
        {
            if (transform.position.x < -25)
            {
                Destroy(gameObject);
            }
            transform.Translate(Vector3.left * Time.deltaTime * (speed + modSpeed));
        }
    }
}
