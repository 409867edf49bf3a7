/*
 * Enumerates on-screen control buttons and tutorial steps; each counts up from zero in declaration
 * order, so reordering changes their values.
 */
using UnityEngine;

public enum ButtonType{

	PickupButton = 0, UseButton, OpenButton, InteractButton, AttackButton, TalkButton , HelpButton, duck,throwBall,pause,walk,run,ok,DigitalClock,JoyStyick

}
public enum _tutorial{

	Joystick=0,UseButton,  PickUp,  Open, swipe, Level1, Level2, insects, snowballs, timer, foodTimer, snowmanOk, snomanScale, duckTutorial, throwBallTutorial

}
