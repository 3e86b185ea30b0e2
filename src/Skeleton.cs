/*
 * Dresses a character made of twelve sprite renderers and can restore it. Awake records each
 * renderer's starting sprite as the default look. ResetSkeleton rebuilds the parts from the linked
 * player's alternative skin or from those defaults, and ApplyCheats starts from that reset before
 * adding cheat sprites or copying the sheep skeleton over it. SwapPartBySprite and
 * SwapSpecificPart do the per-part copying, and Fade, called once per frame, fades the parts out
 * over one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skeleton : GameClass
{
  public SpriteRenderer head;
  public SpriteRenderer hurtFace;
  public SpriteRenderer helm;
  public SpriteRenderer shoulder;
  public SpriteRenderer body;
  public SpriteRenderer mainHand;
  public SpriteRenderer mainItem;
  public SpriteRenderer offHand;
  public SpriteRenderer offItem;
  public SpriteRenderer legs;
  public SpriteRenderer mainFoot;
  public SpriteRenderer offFoot;

  public Sprite cheekyTop;
  public Sprite cheekyBottom;

  public int minDistance;
  /// <summary>
  /// Set through LinkPlayerEntity; while it is null, resets fall back to the sprites captured in
  /// Awake.
  /// </summary>
  public PlayerEntity linkedPlayerEntity;

  /// <summary>
  /// Seconds accumulated by Fade; nothing in this class sets it back to zero.
  /// </summary>
  float t = 0f;

  Sprite backUpHead;
  Sprite backUpHurtFace;
  Sprite backUpHelm;
  Sprite backUpShoulder;
  Sprite backUpBody;
  Sprite backUpMainHand;
  Sprite backUpMainItem;
  Sprite backUpOffHand;
  Sprite backUpOffItem;
  Sprite backUpLegs;
  Sprite backUpMainFoot;
  Sprite backUpOffFoot;

  /// <summary>
  /// Captures the sprites the renderers start with, before anything has changed them; a part whose
  /// starting sprite is null is later hidden by every reset to these defaults.
  /// </summary>
  void Awake()
  {
    backUpHead = head.sprite;
    backUpHurtFace = hurtFace.sprite;
    backUpHelm = helm.sprite;
    backUpShoulder = shoulder.sprite;
    backUpBody = body.sprite;
    backUpMainHand = mainHand.sprite;
    backUpMainItem = mainItem.sprite;
    backUpOffHand = offHand.sprite;
    backUpOffItem = offItem.sprite;
    backUpLegs = legs.sprite;
    backUpMainFoot = mainFoot.sprite;
    backUpOffFoot = offFoot.sprite;
  }

  /// <summary>
  /// Re-binds each part to the first descendant with the matching name. The backups from Awake are
  /// not refreshed, so resets still restore the sprites captured then.
  /// </summary>
  public void SetSkeleton()
  {
    head = GetChildGameObject("Head");
    hurtFace = GetChildGameObject("HurtFace");
    helm = GetChildGameObject("Helm");
    shoulder = GetChildGameObject("Shoulder");
    body = GetChildGameObject("Body");
    mainHand = GetChildGameObject("MainHand");
    mainItem = GetChildGameObject("MainItem");
    offHand = GetChildGameObject("OffHand");
    offItem = GetChildGameObject("OffItem");
    legs = GetChildGameObject("Legs");
    mainFoot = GetChildGameObject("MainFoot");
    offFoot = GetChildGameObject("OffFoot");
  }

  /// <summary>
  /// The order matters. The reset first wipes any earlier cheat. Sheep then overwrites every part,
  /// including the cheeky body and legs. Crown beats furries, and both are skipped under sheep. The
  /// lightsaber goes on last, so it shows even on a sheep.
  /// </summary>
  public void ApplyCheats()
  {
    bool starWars = GetCheatManager().GetCheatByID(CheatID.CheatStarwars).IsCheatActive();
    bool cheeky = GetCheatManager().GetCheatByID(CheatID.CheatCheekyMode).IsCheatActive();
    bool sheep = GetCheatManager().GetCheatByID(CheatID.CheatSheep).IsCheatActive();
    bool crown = GetCheatManager().GetCheatByID(CheatID.CheatCrown).IsCheatActive();
    bool furries = GetCheatManager().GetCheatByID(CheatID.CheatFurries).IsCheatActive();

    ResetSkeleton();

    if (cheeky)
    {
      // These are enabled explicitly because the reset may have hidden them when their default
      // sprite is null.
      body.enabled = true;
      legs.enabled = true;
      body.sprite = cheekyTop;
      legs.sprite = cheekyBottom;
    }

    if (sheep)
    {
      SwapSkeleton(GetEntityManager().sheepSkeleton);
    }
    else if (crown)
    {
      helm.sprite = GetCheatManager().GetCrown();
      helm.enabled = true;
    }
    else if (furries)
    {
      helm.sprite = GetCheatManager().GetRandomAnimal();
      helm.enabled = true;
    }

    if (starWars)
    {
      mainItem.sprite = GetCheatManager().GetRandomLightSaber();
      mainItem.enabled = true;
    }
  }

  public void LinkPlayerEntity(PlayerEntity playerEntityToLink)
  {
    linkedPlayerEntity = playerEntityToLink;
  }
  /// <summary>
  /// Chooses where the look comes from: the linked player's alternative skin skeleton when there is
  /// one, otherwise the Awake backups. A skin whose GetSkeleton returns null also falls back to the
  /// backups. Every branch ends with the hurt face hidden.
  /// </summary>
  public void ResetSkeleton()
  {
    if (linkedPlayerEntity != null && linkedPlayerEntity.GetActiveAltSkin() != null)
    {
      Skeleton linkedSkeleton = linkedPlayerEntity.GetActiveAltSkin().GetSkeleton();
      if (linkedSkeleton != null)
      {
        // Only sprites are copied, so a part that is empty on the skin is hidden here rather than
        // keeping its old sprite.
        SwapPartBySprite(head, linkedSkeleton.head.sprite);
        SwapPartBySprite(hurtFace, linkedSkeleton.hurtFace.sprite);
        SwapPartBySprite(helm, linkedSkeleton.helm.sprite);
        SwapPartBySprite(shoulder, linkedSkeleton.shoulder.sprite);
        SwapPartBySprite(body, linkedSkeleton.body.sprite);
        SwapPartBySprite(mainHand, linkedSkeleton.mainHand.sprite);
        SwapPartBySprite(mainItem, linkedSkeleton.mainItem.sprite);
        SwapPartBySprite(offHand, linkedSkeleton.offHand.sprite);
        SwapPartBySprite(offItem, linkedSkeleton.offItem.sprite);
        SwapPartBySprite(legs, linkedSkeleton.legs.sprite);
        SwapPartBySprite(mainFoot, linkedSkeleton.mainFoot.sprite);
        SwapPartBySprite(offFoot, linkedSkeleton.offFoot.sprite);
        hurtFace.enabled = false;
      }
      else
      {
        SwapPartBySprite(head, backUpHead);
        SwapPartBySprite(hurtFace, backUpHurtFace);
        SwapPartBySprite(helm, backUpHelm);
        SwapPartBySprite(shoulder, backUpShoulder);
        SwapPartBySprite(body, backUpBody);
        SwapPartBySprite(mainHand, backUpMainHand);
        SwapPartBySprite(mainItem, backUpMainItem);
        SwapPartBySprite(offHand, backUpOffHand);
        SwapPartBySprite(offItem, backUpOffItem);
        SwapPartBySprite(legs, backUpLegs);
        SwapPartBySprite(mainFoot, backUpMainFoot);
        SwapPartBySprite(offFoot, backUpOffFoot);
        hurtFace.enabled = false;
      }
    }
    else
    {
      SwapPartBySprite(head, backUpHead);
      SwapPartBySprite(hurtFace, backUpHurtFace);
      SwapPartBySprite(helm, backUpHelm);
      SwapPartBySprite(shoulder, backUpShoulder);
      SwapPartBySprite(body, backUpBody);
      SwapPartBySprite(mainHand, backUpMainHand);
      SwapPartBySprite(mainItem, backUpMainItem);
      SwapPartBySprite(offHand, backUpOffHand);
      SwapPartBySprite(offItem, backUpOffItem);
      SwapPartBySprite(legs, backUpLegs);
      SwapPartBySprite(mainFoot, backUpMainFoot);
      SwapPartBySprite(offFoot, backUpOffFoot);
      hurtFace.enabled = false;
    }
  }

  /// <summary>
  /// A null sprite hides the part instead of assigning null, which leaves the old sprite on a
  /// disabled renderer.
  /// </summary>
  public void SwapPartBySprite(SpriteRenderer bodyPart, Sprite spriteToSwap)
  {
    if (spriteToSwap != null)
    {
      bodyPart.enabled = true;
      bodyPart.sprite = spriteToSwap;
    }
    else
    {
      bodyPart.enabled = false;
    }
  }

  /// <summary>
  /// Copies part by part from another skeleton. newSkeleton itself must not be null, though any of
  /// its parts may be.
  /// </summary>
  public void SwapSkeleton(Skeleton newSkeleton)
  {
    SwapSpecificPart(head, newSkeleton.head);
    SwapSpecificPart(hurtFace, newSkeleton.hurtFace);
    SwapSpecificPart(helm, newSkeleton.helm);
    SwapSpecificPart(shoulder, newSkeleton.shoulder);
    SwapSpecificPart(body, newSkeleton.body);
    SwapSpecificPart(mainHand, newSkeleton.mainHand);
    SwapSpecificPart(mainItem, newSkeleton.mainItem);
    SwapSpecificPart(offHand, newSkeleton.offHand);
    SwapSpecificPart(offItem, newSkeleton.offItem);
    SwapSpecificPart(legs, newSkeleton.legs);
    SwapSpecificPart(mainFoot, newSkeleton.mainFoot);
    SwapSpecificPart(offFoot, newSkeleton.offFoot);
  }

  /// <summary>
  /// Mirrors the source part's sprite, its GameObject active state and its renderer enabled flag.
  /// When the source part is missing, only the renderer is disabled, and the sprite and active
  /// state stay as they were.
  /// </summary>
  public void SwapSpecificPart(SpriteRenderer bodyPart, SpriteRenderer bodyPartToSwap)
  {
    if (bodyPartToSwap != null)
    {
      bodyPart.sprite = bodyPartToSwap.sprite;
      if (bodyPartToSwap.gameObject.activeSelf)
      {
        bodyPart.gameObject.SetActive(true);
      }
      else
      {
        bodyPart.gameObject.SetActive(false);
      }

      if (bodyPartToSwap.enabled)
      {
        bodyPart.enabled = true;
      }
      else
      {
        bodyPart.enabled = false;
      }
    }
    else
    {
      bodyPart.enabled = false;
    }
  }

  /// <summary>
  /// Each call adds the frame time to t, so alpha follows SmoothStep from 1 down to 0 over one
  /// second of calls, for example 0.5 at t = 0.5, and stays 0 after that. The head becomes fully
  /// transparent at once instead of fading, and every colour tint is reset to white.
  /// </summary>
  public void Fade()
  {
    t += Time.deltaTime / 1.0f;
    float smooth = Mathf.SmoothStep(1.0f, 0.0f, t);
    head.color = new Color(1f, 1f, 1f, 0f);
    FadeSprite(hurtFace, smooth);
    FadeSprite(helm, smooth);
    FadeSprite(shoulder, smooth);
    FadeSprite(body, smooth);
    FadeSprite(mainHand, smooth);
    FadeSprite(mainItem, smooth);
    FadeSprite(offHand, smooth);
    FadeSprite(offItem, smooth);
    FadeSprite(legs, smooth);
    FadeSprite(mainFoot, smooth);
    FadeSprite(offFoot, smooth);
  }

  /// <summary>
  /// Null parts are skipped, which matters after SetSkeleton has failed to find a named child.
  /// </summary>
  public void FadeSprite(SpriteRenderer spriteToFade, float alphaColor)
  {
    if (spriteToFade != null)
    {
      spriteToFade.color = new Color(1f, 1f, 1f, alphaColor);
    }
  }

  /// <summary>
  /// GetComponentsInChildren without includeInactive covers this object and its active descendants
  /// only. The SpriteRenderer of the first name match is returned, and null comes back when nothing
  /// matches or the match has no SpriteRenderer.
  /// </summary>
  public SpriteRenderer GetChildGameObject(string withName)
  {
    Transform[] childTransforms = transform.GetComponentsInChildren<Transform>();
    foreach (Transform child in childTransforms) if (child.gameObject.name == withName) return child.gameObject.GetComponent<SpriteRenderer>();
    return null;
  }
}
