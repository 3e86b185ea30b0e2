/*
 * Mirrors a Skeleton's sprite renderers onto twelve UI images so a character can be drawn in a
 * Canvas. SetImage copies each part through SetSprite. The SetTo methods swap single parts for
 * cheat or costume looks, so they must be called after SetImage, or SetImage overwrites them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterIcon : GameClass
{
    public Image head;
    public Image hurtFace;
    public Image helm;
    public Image shoulder;
    public Image body;
    public Image mainHand;
    public Image mainItem;
    public Image offHand;
    public Image offItem;
    public Image legs;
    public Image mainFoot;
    public Image offFoot;

    public void SetToStarWars()
    {
        mainItem.sprite = GetCheatManager().GetRandomLightSaber();
    }

    public void SetToCrown()
    {
        helm.sprite = GetCheatManager().GetCrown();
    }

    public void SetToAnimal()
    {
        helm.sprite = GetCheatManager().GetRandomAnimal();
    }

    public void SetToCheeky(Skeleton skeleton)
    {
        body.sprite = skeleton.cheekyTop;
        legs.sprite = skeleton.cheekyBottom;
    }

    /// <summary>
    /// The tint is applied even when skeleton is null. In that case the images keep their previous
    /// sprites and only change color.
    /// </summary>
    public void SetImageWithColor(Skeleton skeleton, Color newColor)
    {
        SetImage(skeleton);

        head.color = newColor;
        hurtFace.color = newColor;
        helm.color = newColor;
        shoulder.color = newColor;
        body.color = newColor;
        mainHand.color = newColor;
        mainItem.color = newColor;
        offHand.color = newColor;
        offItem.color = newColor;
        legs.color = newColor;
        mainFoot.color = newColor;
        offFoot.color = newColor;
    }

    public void SetImage(Skeleton skeleton)
    {
        if (skeleton != null)
        {
            SetSprite(ref head, skeleton.head);
            SetSprite(ref hurtFace, skeleton.hurtFace);
            SetSprite(ref helm, skeleton.helm);
            SetSprite(ref shoulder, skeleton.shoulder);
            SetSprite(ref body, skeleton.body);
            SetSprite(ref mainHand, skeleton.mainHand);
            SetSprite(ref mainItem, skeleton.mainItem);
            SetSprite(ref offHand, skeleton.offHand);
            SetSprite(ref offItem, skeleton.offItem);
            SetSprite(ref legs, skeleton.legs);
            SetSprite(ref mainFoot, skeleton.mainFoot);
            SetSprite(ref offFoot, skeleton.offFoot);
        }
    }

    /// <summary>
    /// The Image's enabled flag follows the renderer's enabled flag. Its GameObject follows the
    /// renderer's activeSelf, not whether the renderer is active in the hierarchy. A disabled
    /// renderer leaves the old sprite in place but hidden. A null renderer hides both the image and
    /// its GameObject.
    /// </summary>
    public void SetSprite(ref Image imageToSet, SpriteRenderer spriteRenderer)
    {
        if (spriteRenderer != null)
        {
            if (spriteRenderer.enabled)
            {
                imageToSet.enabled = true;
                imageToSet.sprite = spriteRenderer.sprite;
            }
            else
            {
                imageToSet.enabled = false;
            }

            if (spriteRenderer.gameObject.activeSelf)
            {
                imageToSet.gameObject.SetActive(true);
            }
            else
            {
                imageToSet.gameObject.SetActive(false);
            }
        }
        else
        {
            imageToSet.enabled = false;
            imageToSet.gameObject.SetActive(false);
        }
    }
}
