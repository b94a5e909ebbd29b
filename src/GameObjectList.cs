/*
 * Exposes a public, serialized list of GameObjects filled in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectList : MonoBehaviour
{
    public List<GameObject> ListInst = new List<GameObject>();
}
