using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The damage of a critical hit, shown over the hero: it rises and fades, then removes itself.
/// </summary>
public class CriticalText : GameClass
{
    public Text damageText;

    private float timer;

    const float showTime = 1f;
    const float riseSpeed = 1f;

    public void Initalize(double newDamage)
    {
        damageText.text = ConvertNumberToNiceNumber(newDamage);
    }

    void Update()
    {
        timer += Time.deltaTime;
        transform.position += new Vector3(0, riseSpeed * Time.deltaTime, 0);
        damageText.color = new Color(1, 1, 1, 1 - timer / showTime);
        if (timer >= showTime)
        {
            Destroy(gameObject);
        }
    }
}
