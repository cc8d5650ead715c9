/*
 * Serializable record of a store item id and whether it is consumable.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StoreItems
{
	public string id;
	public bool isConsumable;
}
