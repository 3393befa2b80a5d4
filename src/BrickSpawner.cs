/*
 * Keeps one brick in play. Each frame, if no spawn point holds a brick, it puts a new one under a
 * randomly chosen spawn point.
 */
using UnityEngine;

public class BrickSpawner : MonoBehaviour
{
    public GameObject brick;

    void Update()
    {
        if (!BrickExists())
        {
            SpawnBrick();
        }
    }
    bool BrickExists()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Bricks are parented to their spawn point, so any grandchild counts as a live brick.
            if (transform.GetChild(i).childCount > 0) return true;
        }
        return false;
    }
    void SpawnBrick()
    {
        int random = Random.Range(0, transform.childCount);
        Transform spawnPos = transform.GetChild(random);
        Instantiate(brick, spawnPos.position, Quaternion.identity, spawnPos);
    }
}
