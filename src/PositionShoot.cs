using UnityEngine;

public class positionShoot : MonoBehaviour
{
}
