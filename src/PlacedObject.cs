/*
 * Declares two identical direction enums: left, right, up and down, numbered 0 to 3.
 */
using UnityEngine;

public enum Position{

	left = 0, right, up, down
}
public enum PositionSet{
	
	left = 0, right, up, down
}
