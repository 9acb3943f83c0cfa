/*
 * Holds string keys for items already collected; adding a key twice leaves a single entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectibleItemSet : MonoBehaviour
{
    public HashSet<string> CollectedItems { get; private set; } = new HashSet<string>();
}
