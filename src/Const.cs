/*
 * Static lookup tables of object tags. CheckLocationObject tells whether a tag belongs to a named
 * area, and isLive tells whether it names a creature.
 */
using UnityEngine;

public class Const : MonoBehaviour {

	private static string[] DesertObjectTag = new string[] { "tree",
		"bigtree", "spider", };
	private static string[] GwangsanObjectTag = new string[] { "tower",
		"bigtower", "goblin", "zombie"};
	private static string[] DungeonObjectTag = new string[] { "goblin",
			"zombie", "thingoblin", "tyrant", "dungeonrock" };
		
	private static string[] LiveObject = new string[] { "spider",
		"goblin", "zombie", "thingoblin", "tyrant" };

	public static bool CheckLocationObject(string _name ,string local) {
		bool result = false;
		
		// The area name "chowon" uses the desert list, and any other unlisted area name returns
		// false. Matching is exact and case-sensitive, so "Goblin" is not found.
		if (local == "chowon") {
			for (int i = 0; i < DesertObjectTag.Length; i++) {
				if (_name == DesertObjectTag[i]) {
					result = true;
				}
				
			}
		} else if (local == "gwangsan") {
			
			for (int i = 0; i < GwangsanObjectTag.Length; i++) {
				if (_name == GwangsanObjectTag[i]) {
					result = true;
				}
				
			}
		} else if (local == "dungeon") {
			
			for (int i = 0; i < DungeonObjectTag.Length; i++) {
				if (_name == DungeonObjectTag[i]) {
					result = true;
				}
				
			}
		}
		return result;
	}
	
	public static bool isLive(string _name) {
		bool result = false;

		for (int i = 0; i < LiveObject.Length; i++) {
			if (_name == LiveObject[i]) {
					result = true;
				}
				
			}
		
		return result;
		
	}
	
}
