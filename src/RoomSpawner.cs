/*
 * Fills a room with randomly placed objects: for each configured entry it picks a count within the
 * entry's range and puts each object on a random free grid point, parented to this room.
 */
using UnityEngine;

public class RoomSpawner : MonoBehaviour
{
    [System.Serializable]
    public struct RandomSpawner
    {
        public string name;
        public SpawnerData spawnerData;
    }

    public GridController tiles;
    public RandomSpawner[] spawnerData;

    public void InitialiseEnemySpawning()
    {
        foreach(RandomSpawner spawner in spawnerData)
        {
            SpawnEnemies(spawner);
        }
    }

    private void SpawnEnemies(RandomSpawner data)
    {
        // Integer Random.Range excludes its maximum, hence the +1: min 1 and max 3 give 1, 2 or 3.
        int noOfEnemies = Random.Range(data.spawnerData.minSpawn, data.spawnerData.maxSpawn + 1);

        for (int i = 0; i < noOfEnemies; i++)
        {
            int index = Random.Range(0, tiles.availablePoints.Count);
            Instantiate(data.spawnerData.itemToSpawn, tiles.availablePoints[index], Quaternion.identity, transform);
            // Removing the used point keeps later spawns, from every entry, off that tile.
            tiles.availablePoints.RemoveAt(index);
        }
    }
}
