/*
 * Pairs a GameObject with a float distance, the key the sort classes order by.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class Node {
    public float distance;
    public GameObject gameObject;

    public Node(GameObject gameObject, float distance) {
        this.gameObject = gameObject;
        this.distance = distance;
    }
}
