using UnityEngine;

/// <summary>
/// Holds no members; it only marks the object it is attached to as a component.
/// </summary>
public class PurchaseMenuEventListeners : MonoBehaviour
{
}
