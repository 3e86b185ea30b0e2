/*
 * Shows a caged character and frees it once that character becomes available. A purchasable cage
 * holds the purchasable character and empties once it is bought. An ordinary cage holds the next
 * character to unlock; when that one is unlocked it moves on to the next, emptying only when none
 * is left. Start sets the first occupant, then a coroutine repeats the check every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cage : GameClass
{
    public Skeleton prisoner;
    public bool purchasableCage = false;

    /// <summary>
    /// Set once the prisoner is hidden; after that, CheckForUnlock does nothing.
    /// </summary>
    bool emptied = false;
    public PlayerEntity currentPlayerEntity;

    /// <summary>
    /// Purchasable cages go by purchase state and others by unlock state; with no occupant, the
    /// cage reports locked.
    /// </summary>
    private bool IsCageUnlocked()
    {
        if (purchasableCage)
        {
            if (currentPlayerEntity != null)
            {
                return currentPlayerEntity.IsPlayerPurchased();
            }
        }
        else
        {
            if (currentPlayerEntity != null)
            {
                return currentPlayerEntity.IsUnlocked();
            }
        }
        return false;
    }

    /// <summary>
    /// A non-purchasable cage that is unlocked moves on to the next unlockable character and only
    /// empties when none remain; emptied then blocks further changes.
    /// </summary>
    private void CheckForUnlock()
    {
        if (IsCageUnlocked() && emptied == false)
        {
            if (purchasableCage)
            {
                emptied = true;
                prisoner.gameObject.SetActive(false);
            }
            else
            {
                if (GetEntityManager().GetNextPlayerCharacter() == null)
                {
                    emptied = true;
                    prisoner.gameObject.SetActive(false);
                }
                else
                {
                    currentPlayerEntity = GetEntityManager().GetNextPlayerCharacter();
                    if (currentPlayerEntity != null)
                    {
                        prisoner.SwapSkeleton(currentPlayerEntity.GetSkeleton());
                    }
                }
            }
        }
    }

    private void Start()
    {
        if (purchasableCage)
        {
            currentPlayerEntity = GetEntityManager().GetPurchasableCharacter();
            if (currentPlayerEntity != null)
            {
                prisoner.SwapSkeleton(currentPlayerEntity.GetSkeleton());
            }
        }
        else
        {
            currentPlayerEntity = GetEntityManager().GetNextPlayerCharacter();
            if (currentPlayerEntity != null)
            {
                prisoner.SwapSkeleton(currentPlayerEntity.GetSkeleton());
            }
        }

        // A locked cage with no occupant, or an occupant already free, is emptied at once.
        if (IsCageUnlocked() == false)
        {
            if (currentPlayerEntity == null)
            {
                prisoner.gameObject.SetActive(false);
                emptied = true;
            }
        }
        else
        {
            prisoner.gameObject.SetActive(false);
            emptied = true;
        }

        StartCoroutine(CheckCageIEnumerator());
    }

    /// <summary>
    /// Runs CheckForUnlock at the end of each frame and then starts itself again, so the check
    /// repeats until the object is disabled or destroyed.
    /// </summary>
    IEnumerator CheckCageIEnumerator()
    {
        yield return new WaitForEndOfFrame();
        CheckForUnlock();
        StartCoroutine(CheckCageIEnumerator());
    }
}
