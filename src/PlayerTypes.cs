/*
 * Enumerates four player types, Dad through Girl, numbered 0 to 3.
 */
using UnityEngine;


public enum PlayerTypes{

	Dad= 0, Mom, Boy, Girl

}
