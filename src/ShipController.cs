/*
 * An empty script component; it has no methods, so enabling it runs nothing.
 */
using UnityEngine;

public class ShipController : MonoBehaviour {
}
