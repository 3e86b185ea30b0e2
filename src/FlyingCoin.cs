using UnityEngine;

/// <summary>
/// A coin that flies across the main location. Tapped, it drops a coin worth ten enemies' gold.
/// </summary>
public class FlyingCoin : GameClass
{
    private float travelled;

    const float speed = 1.5f;
    const float flightLength = 10f;

    /// <summary>
    /// It spawns on the far side of the army, turned round in villain mode, so its own left leads
    /// across the screen either way; it is gone once across.
    /// </summary>
    void Update()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        travelled += speed * Time.deltaTime;
        if (travelled >= flightLength)
        {
            Destroy(gameObject);
        }
    }

    public void OnMouseDown()
    {
        GetLevelManager().InstantiateCoin(transform.position, GetGameManager().CalculateBaseGoldPerEnemy() * 10);
        Destroy(gameObject);
    }
}
