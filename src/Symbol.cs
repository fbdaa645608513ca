/*
 * Declares an empty ScriptableObject type with no fields or behavior of its own.
 */
using UnityEngine;

public class Symbol : ScriptableObject {
	
	
}
