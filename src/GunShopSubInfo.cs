/*
 * An empty behaviour with no members of its own.
 */
using UnityEngine;

[System.Serializable]
public class GunShopSubInfo : MonoBehaviour
{
}
