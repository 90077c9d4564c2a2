/*
 * Keeps this object at a fixed offset from charRoot, using its own starting position as that
 * offset.
 */
using UnityEngine;

public class camera_follow : MonoBehaviour
{
    public GameObject charRoot;

    Vector3 offset;

    void Start()
    {
        offset = transform.position;
    }

    void Update()
    {
        transform.position = charRoot.transform.position + offset;
    }
}
