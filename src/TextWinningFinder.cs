/*
 * Declares a component whose Start and Update bodies are empty, so it adds no behaviour.
 */
using UnityEngine;

public class TextWinningFinder : MonoBehaviour
{
    private void Start()
    {
    }

    void Update()
    {
        
    }
}
