using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Handles the backgrounds by adding and removing them to create a slight autorunner.
/// Also decides the current biome and handles the adding of new backgrounds.
/// </summary>
public class BackgroundManager : GameClass
{
    // the evil biomes in efect. more of them.
    public Biome[] evilBiomes;
    // the good biomes in effect.
    public Biome[] goodBiomes;
    // the sky object renderer.
    public SpriteRenderer sky;
    // the sky that includes the background detail.
    public SpriteRenderer skyBackground;
    // defines the frozen state.
    private bool frozen;


    // active background that it currently showing.
    public List<Background> activeBackgrounds = new List<Background>();
    // defines the current biome
    private BiomeType biomeType;
    // Defines the sky required when this is swapped on main location. eg. when background swaps, wait until where it should.
    private BiomeType skyType;
    // Fade in stuffs
    public float minimum;
    public float maximum = 1.0f;
    private float startTime;
    private float duration = 3.0f;
    /// <summary>
    /// Sets active biome to the current.
    /// </summary>
    public void SetActiveBiome()
    {
        biomeType = GetNewBiome().biomeType;
    }
    /// <summary>
    /// Checks if we should refresh background. For example if distance has changed enough to require a new Biome.
    /// </summary>
    public bool CheckStartNewBiome()
    {
        if (biomeType != GetNewBiome().biomeType)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns a Biome based on the current active biometype.
    /// </summary>
    public Biome GetActiveBiome()
    {
        return GetActiveBiomeByID(biomeType);
    }
    /// <summary>
    /// Returns a Biome based on the current skyType.
    /// </summary>
    public Biome GetSkyBiome()
    {
        return GetActiveBiomeByID(skyType);
    }
    /// <summary>
    /// Gets active biome depending on the active biometype.
    /// </summary>
    public Biome GetActiveBiomeByID(BiomeType biomeType)
    {
        // Only the current mode's biomes are searched; returns null if none match.
        Biome[] biomes = goodBiomes;
        if (InVillainMode())
        {
            biomes = evilBiomes;
        }

        for (int i = 0; i < biomes.Length; i++)
        {
            if (biomes[i].biomeType == biomeType)
            {
                return biomes[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Gets the new biome based on distance.
    /// </summary>
    public Biome GetNewBiome()
    {
        Biome[] available = goodBiomes;
        if (InVillainMode())
        {
            available = evilBiomes;
        }

        double distance = GetGameManager().GetDistance();
        Biome result = null;
        double currentClosest = 0;
        for (int i = 0; i < available.Length; i++)
        {
            // Picks the biome with the largest start distance not beyond the current distance;
            // with none reached it returns null.
            if ((currentClosest <= available[i].backgroundDistance) && (distance >= available[i].backgroundDistance))
            {
                result = available[i];
                currentClosest = available[i].backgroundDistance;
            }
        }

        return result;
    }

    /// <summary>
    /// Refreshes the current game. Sets the main stuff such as cloud adding,biome type, destroying backgrounds 
    /// and if it is a main location, add the backgounds to pad it out.
    /// </summary>
    void RefreshGame()
    {
        DestroyAllBackgrounds();
        // Stops the cloud loop before a new one starts, else loops would stack with each refresh.
        StopAllCoroutines();
        SetActiveBiome();
        ChangeSky();
        if (IsMainLocation())
        {
            InitializeMainLocationBackground();
            AddInitialScenery();
        }
        else
        {
            InitilaizeSpecificLocationBackgrounds();
        }
        StartCoroutine(AddScenery());
        // Runs after backgrounds are added so the new ones are unfrozen too.
        HideFrozen();
    }
    /// <summary>
    /// Sets the variable frozen to true and shows the fozen background.
    /// </summary>
    public void ShowFrozen()
    {
        frozen = true;
        for (int i = 0; i < activeBackgrounds.Count; i++)
        {
            activeBackgrounds[i].ShowFrozenBackground();
        }
    }
    /// <summary>
    /// Sets the variable frozen to false and hides the fozen background.
    /// </summary>
    public void HideFrozen()
    {
        frozen = false;
        for (int i = 0; i < activeBackgrounds.Count; i++)
        {
            activeBackgrounds[i].HideFrozenBackground();
        }
    }
    /// <summary>
    /// Destroys all backgrounds, sets the frozen variable to false and clears the list.
    /// </summary>
    private void DestroyAllBackgrounds()
    {
        frozen = false;
        for (int i = 0; i < activeBackgrounds.Count; i++)
        {
            Destroy(activeBackgrounds[i].gameObject);
        }

        activeBackgrounds.Clear();
    }
    /// <summary>
    /// Instantiates the backgrounds for the main location. Formot between good and evil differ slightly as we go right for good
    /// and left for evil.
    /// </summary>
    public void InitializeMainLocationBackground()
    {
        if (InVillainMode())
        {
            // Evil scrolls right, so spares sit to the left; good scrolls left with spares to the
            // right, 10 units apart.
            AddBackground(new Vector3(0, -0.5f, 0f));
            AddBackground(new Vector3(-10, -0.5f, 0f));
            AddBackground(new Vector3(-20, -0.5f, 0f));
        }
        else
        {
            AddBackground(new Vector3(-15f, -0.5f, 0f));
            AddBackground(new Vector3(-5f, -0.5f, 0f));
            AddBackground(new Vector3(5, -0.5f, 0f));
        }
    }
    /// <summary>
    /// Replaces the scrolling background with a static backgorund if the location doesnt have minions but is a location.
    /// </summary>
    void InitilaizeSpecificLocationBackgrounds()
    {
        AddSpecificBackground(GetLocation().locationBackground, new Vector3(-5f, -0.5f, 0f));
    }
    /// <summary>
    /// Changes the sky if in a main location depending on distance. or for a specific location a static subclass per location. 
    /// </summary>
    public void ChangeSky()
    {
        if (!IsMainLocation())
        {
            sky.sprite = GetLocation().sky;
        }
        else
        {
            // Sky type records which biome the sky matches, so ChangeSkySlow can detect a later
            // change.
            skyType = GetActiveBiome().biomeType;
            sky.sprite = GetActiveBiome().sky;
        }
    }
    /// <summary>
    /// Add the initial clouds when the scene is refreshed. Does this so as the clouds dont appear one at a time.
    /// </summary>
    public void AddInitialScenery()
    {
        if (IsMainLocation())
        {
            // Random.Range is re-evaluated on each loop test, so the cloud count varies beyond a
            // simple 1 to 3.
            for (int i = 0; i < Random.Range(1, 4); i++)
            {
                if (InVillainMode())
                {
                    Instantiate(GetSkyBiome().GetRandomCloud(), new Vector3(-7f + (i * 3), Random.Range(1, 4), 0f), Quaternion.identity);
                }
                else
                {
                    Instantiate(GetSkyBiome().GetRandomCloud(), new Vector3(-2f + (i * 3), Random.Range(1, 4), 0f), Quaternion.identity);
                }
            }
        }
    }
    /// <summary>
    /// refreshes the background.
    /// </summary>
    void OnEnable()
    {
        // Null check guards against enabling before the game manager exists; OnDisable has no such
        // check.
        if (GetGameManager() != null)
        {
            GetGameManager().refreshGame += RefreshGame;
        }
    }
    /// <summary>
    /// Unsubscribes from the refresh event.
    /// </summary>
    void OnDisable()
    {
        GetGameManager().refreshGame -= RefreshGame;
    }
    /// <summary>
    /// Adds a cloud randomly in scenery. Works of evil/good and places it off screen.
    /// </summary>
    IEnumerator AddScenery()
    {
        yield return new WaitForSeconds(Random.Range(2, 5));
        if (IsMainLocation())
        {
            if (InVillainMode())
            {
                Instantiate(GetSkyBiome().GetRandomCloud(), new Vector3(-7f, Random.Range(1.5f, 3.5f), 0f), Quaternion.identity);
            }
            else
            {
                Instantiate(GetSkyBiome().GetRandomCloud(), new Vector3(7f, Random.Range(1.5f, 3.5f), 0f), Quaternion.identity);
            }
        }
        // Restarts itself for an endless loop; only StopAllCoroutines ends it.
        StartCoroutine(AddScenery());
    }
    /// <summary>
    /// Adds the initial background. Either the a randomly selected background or the connector between biomes.
    /// </summary>
    public void AddBackground(Vector3 newPosition)
    {
        if (CheckStartNewBiome())
        {
            // First background past a biome boundary is the blend piece, then the new biome
            // becomes active.
            AddSpecificBackground(GetActiveBiome().blendBackground, newPosition);
            SetActiveBiome();
        }
        else
        {
            AddSpecificBackground(GetActiveBiome().GetRandomBackground(), newPosition);
        }
    }
    /// <summary>
    /// Instantiate and add a background when one of the ones scrolling by has left the screen. Handles frozen state.
    /// </summary>
    public void AddSpecificBackground(Background backgroundToAdd, Vector3 newPosition)
    {
        // The prefab must carry a Background component.
        Transform background = Instantiate(backgroundToAdd.transform, newPosition, Quaternion.identity);
        Background script = background.GetComponent<Background>();
        // New pieces copy the current freeze so scrolling during a freeze stays consistent.
        if (frozen)
        {
            script.ShowFrozenBackground();
        }
        else
        {
            script.HideFrozenBackground();
        }
        activeBackgrounds.Add(script);
    }
    /// <summary>
    /// Removes the background from the list and destroys the gameobject.
    /// </summary>
    public void RemoveBackground()
    {
        // Oldest piece is always at index 0; new pieces go after the lead piece in the scroll
        // direction, since positions are set relative to index 0.
        Destroy(activeBackgrounds[0].gameObject);
        activeBackgrounds.RemoveAt(0);
        if (InVillainMode())
        {
            AddBackground(activeBackgrounds[0].transform.position + new Vector3(-10, 0, 0));
        }
        else
        {
            AddBackground(activeBackgrounds[activeBackgrounds.Count - 1].transform.position + new Vector3(10, 0, 0));
        }
    }
    /// <summary>
    /// This is the fade in used for the sky when the new biome has been reached.
    /// Makes distance between skies smoother and less of a jump.
    /// </summary>
    public void ChangeSkyOnUpdate()
    {
        if (startTime > 0)
        {
            // r goes from 1 to 0 over three seconds, so alpha fades from maximum towards minimum.
            float r = startTime / duration;
            startTime -= Time.deltaTime;
            sky.color = new Color(1, 1, 1, Mathf.SmoothStep(minimum, maximum, r));

            if (startTime <= 0)
            {
                // Once faded, the main sky takes the new sprite and full opacity, matching the
                // detail layer behind it.
                sky.sprite = GetActiveBiome().sky;
                sky.color = new Color(1, 1, 1, 1f);
            }
        }
    }
    /// <summary>
    /// Assigns the details sky to a new biome sky and gets fade in start.
    /// </summary>
    public void ChangeSkySlow()
    {
        if (skyType != GetActiveBiome().biomeType)
        {
            skyType = GetActiveBiome().biomeType;
            // Starts a three-second fade handled by ChangeSkyOnUpdate.
            startTime = duration;
            skyBackground.sprite = GetActiveBiome().sky;
            sky.color = new Color(1, 1, 1, 1f);
        }
    }
    /// <summary>
    /// Controls the running of the background. This includes adding the connector when close to new Biome.
    /// Also handles background scrolling.
    /// </summary>
    void LateUpdate()
    {
        ChangeSkyOnUpdate();
        //if not main location stop backgrounds.
        if (!IsMainLocation())
        {
            return;
        }
        if (GetLevelManager().IsMoving())
        {
            if (InVillainMode())
            {
                for (int i = 0; i < activeBackgrounds.Count; i++)
                {
                    if (activeBackgrounds[i].connector)
                    {
                        // The sky changes once a connector passes x = -5; the skyType check stops
                        // it restarting each frame.
                        if (activeBackgrounds[i].transform.position.x >= -5f)
                        {
                            ChangeSkySlow();
                        }
                    }
                }
                if (activeBackgrounds.Count > 0)
                {
                    if (activeBackgrounds[0].transform.position.x > 15f)
                    {
                        RemoveBackground();
                    }
                    // Only the first piece moves; the rest are snapped 10 units behind it so gaps
                    // never drift.
                    activeBackgrounds[0].transform.Translate(Vector3.right * Time.deltaTime * GetLevelManager().GetMoveSpeed());
                    for (int i = 1; i < activeBackgrounds.Count; i++)
                    {
                        activeBackgrounds[i].transform.position = activeBackgrounds[0].transform.position + new Vector3(-10 * i, 0, 0);
                    }
                }
            }
            else
            {
                for (int i = 0; i < activeBackgrounds.Count; i++)
                {
                    if (activeBackgrounds[i].connector)
                    {
                        if (activeBackgrounds[i].transform.position.x <= -5f)
                        {
                            ChangeSkySlow();
                        }
                    }
                }
                // Good mode indexes without a count check, so it needs at least one active
                // background.
                if (activeBackgrounds[0].transform.position.x < -25f)
                {
                    RemoveBackground();
                }
                activeBackgrounds[0].transform.Translate(Vector3.left * Time.deltaTime * GetLevelManager().GetMoveSpeed());
                for (int i = 1; i < activeBackgrounds.Count; i++)
                {
                    activeBackgrounds[i].transform.position = activeBackgrounds[0].transform.position + new Vector3(10 * i, 0, 0);
                }
            }
        }
    }
}
