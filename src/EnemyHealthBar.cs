/*
 * Keeps a slider over an enemy in sync with its health. The maximum is read once in Awake, the
 * value is copied every frame, and the bar is turned toward the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour
{
    [SerializeField]
    private Slider _healthBar;
    [SerializeField]
    private EnemyStats _enemyStats;

    private void Awake()
    {
        _healthBar = GetComponent<Slider>();
        _healthBar.maxValue = _enemyStats.CharacterMaxHealth;
    }

    private void Update()
    {
        _healthBar.value = _enemyStats.CharacterHealth;
                
        // Make the health bar always face the camera.
        LookTowardPlayer();
    }

    private void LookTowardPlayer()
    {
        // Make the health bar always face the camera.
        Vector3 cameraPosition = Camera.main.transform.position;
        transform.LookAt(cameraPosition);
    }
}
