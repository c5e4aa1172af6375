/*
 * Builds an endless road: Start lays five start tiles 8 units apart, then the generator moves
 * forward and, each time it passes the next spawn mark, adds two randomly chosen tiles ahead.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public GameObject Tile1;
    public GameObject Tile2;
    public GameObject StartTile;
    /// <summary>
    /// Starts at 0, so the first pair spawns on the first frame.
    /// </summary>
    float nextSpawnZ = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Tiles are children of the generator, so they travel with it after being placed.
        var temp01 = Instantiate(StartTile, transform);
        temp01.transform.position = new Vector3(0, 0, -7);
        
        temp01 = Instantiate(StartTile, transform);
        temp01.transform.position = new Vector3(0, 0, 1);

        temp01 = Instantiate(StartTile, transform);
        temp01.transform.position = new Vector3(0, 0, 9);

        temp01 = Instantiate(StartTile, transform);
        temp01.transform.position = new Vector3(0, 0, 17);

        temp01 = Instantiate(StartTile, transform);
        temp01.transform.position = new Vector3(0, 0, 25);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 4 units per second along z; with the 15.95 step below, a new pair spawns about
        // every 4 seconds (15.95 / 4 ≈ 3.99 s).
        gameObject.transform.position = (gameObject.transform.position) + new Vector3(0, 0, 4.0f * Time.deltaTime);

        // Spawns two tiles each time the generator reaches nextSpawnZ.
        if (transform.position.z >= nextSpawnZ)
        {
            // Random.Range with ints excludes the max, so this gives 0 or 1.
            int RoadTile = Random.Range(0, 2);
            #region Road Tile
            switch (RoadTile)
            {
                case 1:
                    var temp01 = Instantiate(Tile1, transform);
                    // position is set in world space, so each new tile appears at world z 16
                    // however far the generator has moved, then moves with it.
                    temp01.transform.position = new Vector3(0, 0, 16);
                    break;

                case 0:
                    var temp02 = Instantiate(Tile2, transform);
                    temp02.transform.position = new Vector3(0, 0, 16);
                    break;
            }
            #endregion

            #region Road Tile Extension
            int RoadTileExt = Random.Range(0, 2);
        switch (RoadTileExt)
            {
                case 1:
                    var temp03 = Instantiate(Tile1, transform);
                    temp03.transform.position = new Vector3(0, 0, 24);
                    break;

                case 0:
                    var temp04 = Instantiate(Tile2, transform);
                    temp04.transform.position = new Vector3(0, 0, 24);
                    break;
            }
            #endregion
            // Stepping the mark by a fixed amount, rather than from the current z, keeps the spawn
            // spacing steady when a frame overshoots it; only one pair spawns per frame.
            nextSpawnZ = nextSpawnZ + 15.95f;
        }
    }
}
