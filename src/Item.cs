/*
 * Holds an item's ITEM identifier and price for other scripts.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	
	public int price = 1;
	public ITEM item;
	
	public ITEM getItem(){
		return item;
	}
	
	public int getPrice(){
		return price;
	}
	
}
