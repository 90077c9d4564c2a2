/*
 * Keeps this object at a fixed offset from charRoot, the one between them at the start.
 */
using UnityEngine;

public class camera_follow : MonoBehaviour
{
    public GameObject charRoot;

    Vector3 offset;

    void Start()
    {
        offset = transform.position - charRoot.transform.position;
    }

    void Update()
    {
        transform.position = charRoot.transform.position + offset;
    }
}
