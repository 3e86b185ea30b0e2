/*
 * Scrolls a scenery object sideways while the level moves in the main location. It destroys the
 * object once it passes a screen edge, or when the game manager raises refreshGame.
 */
using UnityEngine;

public class MovingScenery : GameClass
{
    public float divide = 2f;

    private void OnEnable()
    {
        if (GetGameManager() != null)
        {
            GameManager.gameManager.refreshGame += DestroyScenery;
        }
    }

    void OnDisable()
    {
        GameManager.gameManager.refreshGame -= DestroyScenery;
    }

    void DestroyScenery()
    {
        Destroy(gameObject);
    }

    void LateUpdate()
    {
        if (!IsMainLocation())
        {
            return;
        }
        if (GetLevelManager().IsMoving())
        {
            // In villain mode scenery drifts right and is removed past x 15; otherwise it drifts
            // left and is removed past x -25.
            if (InVillainMode())
            {
                if (transform.position.x > 15f)
                {
                    Destroy(gameObject);
                }
                // divide scales the level speed down, so a speed of 6 with divide 2 moves 3 units
                // per second.
                transform.Translate(Vector3.right * Time.deltaTime * GetLevelManager().GetMoveSpeed() / divide);
            }
            else
            {
                if (transform.position.x < -25f)
                {
                    Destroy(gameObject);
                }
                transform.Translate(Vector3.left * Time.deltaTime * GetLevelManager().GetMoveSpeed() / divide);
            }
        }
    }
}
