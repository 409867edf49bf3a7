/*
 * Enumerates task kinds; NeighboursNeeds is the only one, with value 0.
 */
using UnityEngine;

public enum Tasks{

	NeighboursNeeds = 0
}
