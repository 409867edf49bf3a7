/*
 * Places the player at start. Levels other than 1 to 3 pick a random entry from `Pos`, Level3
 * always uses `Pos[1]`, and Levels 1 and 2 keep the scene position.
 */
using UnityEngine;

public class PlayerStartPositions : MonoBehaviour
{
    public Transform[] Pos;
    public Transform player;
    private int value;

    // Use this for initialization
    private void Start()
    {
        if (Constants.selectedLevel != LevelType.Level1 && Constants.selectedLevel != LevelType.Level2 && Constants.selectedLevel != LevelType.Level3)
        {
            // The integer `Random.Range` excludes its upper bound, so `value` is always a valid
            // index into `Pos`.
            value = Random.Range(0, Pos.Length);
            player.position = Pos[value].position;    //player position and rotation set;
            player.eulerAngles = Pos[value].eulerAngles;     //level intro instruction scene
        }
        else if (Constants.selectedLevel == LevelType.Level3)
        {
            player.position = Pos[1].position;
            player.eulerAngles = Pos[1].eulerAngles;

        }
    }
}
