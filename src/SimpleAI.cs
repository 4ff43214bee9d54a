/*
 * Every second a coroutine plans a path to the player's position; each frame Update follows it
 * with the inherited Move.
 */
using UnityEngine;
using System.Collections;

public class SimpleAI : Pathfinding {

    public GameObject player;

    void Start()
    {
        StartCoroutine(FindPlayer());
    }

    void Update()
    {
        Move();
    }

    IEnumerator FindPlayer()
    {
        if (player != null)
        {
            FindPath(transform.position, player.transform.position);
        }
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(FindPlayer());
    }


}
