/*
 * Plays the chest-opening scene when the game manager raises its open-chest event. The chest
 * sprites switch to open, and the reward icon or character skeleton appears and floats upward.
 * After three seconds everything resets and a reward notification shows. The event subscription
 * follows the component's enabled state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChestOpener : GameClass
{

    /// <summary>
    /// Parallel to chest: renderer i uses sprite i from each array.
    /// </summary>
    public Sprite[] openChest;
    public Sprite[] closedChest;

    public SpriteRenderer[] chest;

    public Transform rewardHolder;
    public SpriteRenderer rewardIcon;

    public Skeleton rewardSkeleton;

    public Vector3 originalTargetPosition;
    public Vector3 rewardTargetPosition;
    private float currentDuration;

    private bool opened;

    void Start()
    {
        originalTargetPosition = rewardHolder.localPosition;
        // The reward floats to one unit above its resting place.
        rewardTargetPosition = originalTargetPosition + new Vector3(0, 1, 0);

        rewardHolder.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Subscribing is skipped when GetGameManager returns null.
        if (GetGameManager() != null)
        {
            GetGameManager().openChest += OpenChest;
        }
    }

    void OnDisable()
    {
        GetGameManager().openChest -= OpenChest;
    }

    public void OpenChest(Reward newReward)
    {
        SetOpen();
        if (newReward.GetRewardIcon() != null)
        {
            rewardIcon.sprite = newReward.GetRewardIcon();
            rewardIcon.gameObject.SetActive(true);
        }
        else
        {
            rewardIcon.gameObject.SetActive(false);
        }


        Skeleton rewardSkel = null;

        // Skins use the chosen alternate skin's skeleton and new characters their main one; other
        // rewards show no skeleton.
        if(newReward.rewardType == RewardType.Skin && newReward.rewardPlayerEntity != null)
        {
            rewardSkel = newReward.rewardPlayerEntity.GetAltSkinByNumber(newReward.rewardAltSkinNumber).GetSkeleton();
        }
        
        if(newReward.rewardType == RewardType.NewCharacter && newReward.rewardPlayerEntity != null)
        {
            rewardSkel = newReward.rewardPlayerEntity.GetSkeleton();
        }

        if (rewardSkel != null)
        {
            rewardSkeleton.SwapSkeleton(rewardSkel);
            rewardSkeleton.gameObject.SetActive(true);
        }
        else
        {
            rewardSkeleton.gameObject.SetActive(false);
        }

        opened = true;
        currentDuration = 0;

        // Sizes the icon to a half-height of 0.3 units: a sprite with extents.y of 0.6 gets a
        // scale of 0.5.
        float scaleNeeded = 0.3f / rewardIcon.sprite.bounds.extents.y;
        rewardIcon.transform.localScale = new Vector3(scaleNeeded, scaleNeeded, scaleNeeded);

        GetUIManager().HidePanels();
        rewardHolder.gameObject.SetActive(true);

        StartCoroutine(ChestOpenIEnumerator(newReward));
    }

    IEnumerator ChestOpenIEnumerator(Reward newReward)
    {
        // Tears the scene down in order: hide the reward, return the holder, close the chest, then
        // notify.
        yield return new WaitForSeconds(3);
        opened = false;
        rewardSkeleton.gameObject.SetActive(false);
        rewardIcon.gameObject.SetActive(false);
        rewardHolder.localPosition = originalTargetPosition;
        SetClose();
        rewardHolder.gameObject.SetActive(false);

        GetUIManager().ShowNotification(NotificationType.ViewReward, newReward);
    }


    public void SetOpen()
    {
        for(int i = 0; i < chest.Length; i++)
        {
            chest[i].sprite = openChest[i];
        }
    }

    public void SetClose()
    {
        for (int i = 0; i < chest.Length; i++)
        {
            chest[i].sprite = closedChest[i];
        }
    }
   
    void Update()
    {
        if(opened)
        {
            // The blend factor grows with time, so the motion speeds up; after one second it is
            // 0.05, and by the three-second reset it is only 0.15 per frame.
            rewardHolder.localPosition = Vector3.Lerp(rewardHolder.localPosition, rewardTargetPosition, 0.05f * currentDuration);
            currentDuration += Time.deltaTime;
        }
    }

    
}
