/*
 * Unity component whose Start and Update callbacks change no state.
 */
using UnityEngine;

public class Borders : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
