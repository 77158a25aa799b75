/*
 * Spawns copies of a prefab, either at a random pose within min/max bounds or along rows of a
 * grid. Start can spawn a batch at once, and then Update spawns one per timer tick. Once
 * currentSpawns reaches maxSpawns, the app quits or the active scene reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestsPawn : MonoBehaviour
{
    public bool closeWhenFinished = false;
    
    public GameObject actorBPToSpawn;
    public bool spawnAllButOneAtOnce = false;
    public float timeToSpawn = 0.1f;
    public int maxSpawns = 600;
    
    public bool isRandomlyPositioned = true;
    
    [Space]
    public Vector3 minSpawnPosRandom;
    public Vector3 minSpawnRotRandom;
    
    [Space]
    public Vector3 maxSpawnPosRandom;
    public Vector3 maxSpawnRotRandom;
    
    [Space]
    public Vector3 minSpawnPosOrdered;
    public Vector3 spawnRotOrdered;
    [Space]
    public float maxXSpawnPosOrdered = 12.0f;
    public float zDiffSpawnPosOrdered = 2.0f;
    public float xDiffSpawnPosOrdered = 1.5f;
    
    private float currentTimeLeft;
    /// <summary>
    /// Carries the grid cursor between spawns in ordered mode.
    /// </summary>
    private Vector3 lastSpawnPos;
    private Vector3 lastSpawnRot;
    
    private int currentSpawns = 0;
    private bool isReloading;
    
    private void Start()
    {
        currentSpawns = 0;
        
        currentTimeLeft = timeToSpawn;
        
        if (isRandomlyPositioned)
        {
            lastSpawnPos = minSpawnPosRandom;
            lastSpawnRot = minSpawnRotRandom;
        }
        else
        {
            lastSpawnPos = minSpawnPosOrdered;
            lastSpawnRot = spawnRotOrdered;
        }

        if (spawnAllButOneAtOnce)
        {
            // This spawns maxSpawns - 1 actors; Update spawns the last one after timeToSpawn. If
            // maxSpawns is zero or less, nothing spawns and Update finishes at once.
            for (int i = 0; i < maxSpawns - 1; ++i)
            {
                SpawnActor();
            }
        }
        else
        {
            if (maxSpawns > 0)
            {
                SpawnActor();
            }
        }
    }
    
    private void Update()
    {
        if (HasFinished())
        {
            if (closeWhenFinished)
            {
                Application.Quit();
            }
            else if (!isReloading)
            {
                // The flag stops a new async load from being requested on every frame while the
                // reload runs.
                isReloading = true;
                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
            }
            return;
        }
        
        currentTimeLeft -= Time.deltaTime;
        // At most one spawn happens per frame and leftover time is dropped, so the spawn rate
        // cannot exceed the frame rate.
        if (currentTimeLeft < Mathf.Epsilon)
        {
            SpawnActor();
            currentTimeLeft = timeToSpawn;
        }
    }

    private bool HasFinished()
    {
        return currentSpawns >= maxSpawns;
    }
    
    private void SpawnActor()
    {
        if (isRandomlyPositioned)
        {
            lastSpawnPos.x = Random.Range(minSpawnPosRandom.x, maxSpawnPosRandom.x);
            lastSpawnPos.y = Random.Range(minSpawnPosRandom.y, maxSpawnPosRandom.y);
            lastSpawnPos.z = Random.Range(minSpawnPosRandom.z, maxSpawnPosRandom.z);

            lastSpawnRot.x = Random.Range(minSpawnRotRandom.x, maxSpawnRotRandom.x);
            lastSpawnRot.y = Random.Range(minSpawnRotRandom.y, maxSpawnRotRandom.y);
            lastSpawnRot.z = Random.Range(minSpawnRotRandom.z, maxSpawnRotRandom.z);
        }
        else
        {
            // The first actor lands one step past minSpawnPosOrdered.x. With min 0, step 1.5 and
            // max 12, x goes 1.5 to 12; then 13.5 wraps to 0 and z grows by 2.
            lastSpawnPos.x += xDiffSpawnPosOrdered;
            if (lastSpawnPos.x > maxXSpawnPosOrdered)
            {
                lastSpawnPos.x = minSpawnPosOrdered.x;
                lastSpawnPos.z += zDiffSpawnPosOrdered;
            }
        }

        Instantiate(actorBPToSpawn, lastSpawnPos, Quaternion.Euler(lastSpawnRot));
        currentSpawns++;
    }
}
