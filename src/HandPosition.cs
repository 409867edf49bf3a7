/*
 * Drives the pick-up and drop cycle for whatever object the InteractionManager on the same
 * GameObject holds in ToPickUp. PickAnimate picks an Animator trigger or bool from the target's
 * tag and from substrings of its name. For some items it also calls PickInHand, either directly or
 * after an Invoke delay. PickInHand toggles on Grabed: when false it parents the object to a hand
 * transform, places it with PositionRotationBaseOnName and turns off its box colliders; when true
 * it releases the object or hands it to a DropTask, a DogFoodTask or a level manager. While
 * lookRotate is set, Update turns the character toward the current target.
 */
using UnityEngine;

public class HandPosition : MonoBehaviour
{
	/// <summary>
	/// Cached in Start; OnAnimatorIK checks it before use, but PickAnimate and the other methods
	/// use it unguarded.
	/// </summary>
	protected Animator animator;
	/// <summary>
	/// Gates the left-hand IK pass in OnAnimatorIK together with target being set.
	/// </summary>
	public bool isActive;
	public Transform target;
	/// <summary>
	/// Default carry parent for items that fall through to the generic cases in PickInHand, and for
	/// PaintBucket and Level11b balls or gifts.
	/// </summary>
	public Transform Hand;
	public Transform RightHand;
	/// <summary>
	/// Parent for the shopping basket and the Plate; its first child is taken to be the basket when
	/// items are later placed into it.
	/// </summary>
	public Transform LeftHand;

	[HideInInspector]
	public bool lookRotate;
	[HideInInspector]
	public bool basketInHand = false;
	[HideInInspector]
	public bool Grabed;
	/// <summary>
	/// Lets WaterThrow tell its first call (show the effect) from later calls (finish the task);
	/// nothing in this class resets it.
	/// </summary>
	private bool waterThrowen;

	public delegate void OnPickItem(string name);
	/// <summary>
	/// Static, so subscribers hear picks from every HandPosition instance; it is raised only with
	/// "Shovel", and callers null-check it because it has no subscribers until something registers.
	/// </summary>
	public static event OnPickItem onPickItem;

	void Start ()
	{
		animator = GetComponent<Animator> ();
	}

	/// <summary>
	/// Unity calls this during the IK pass when IK is enabled on the Animator layer. Weights of 1.0
	/// pin the left hand fully to target's position and rotation every frame, overriding the
	/// animated pose.
	/// </summary>
	void OnAnimatorIK() {
		if (animator && isActive && target != null) {
			animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1.0f);
			animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1.0f);

			animator.SetIKPosition(AvatarIKGoal.LeftHand, target.position);
			animator.SetIKRotation(AvatarIKGoal.LeftHand, target.rotation);
		}
	}

	/// <summary>
	/// Turns the character gradually rather than snapping. RotateTowards allows at most 2 radians
	/// per second, so at 60 frames per second each frame turns about 2/60 = 0.033 rad (about 1.9
	/// degrees).
	/// </summary>
	void Update(){
		if (lookRotate) {
			// InteractionManager is fetched with GetComponent on each access, so it must sit on
			// this same GameObject.
			if (GetComponent<InteractionManager> ().ToPickUp != null) {
				Vector3 targetDir = GetComponent<InteractionManager> ().ToPickUp.transform.position - transform.position;
				Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, 2 * Time.deltaTime, 0.0f);
				transform.rotation = Quaternion.LookRotation (newDir);
			}
			// If both ToPickUp and ToUse are set, this second step starts from the heading the
			// first step just produced, so the character ends the frame turned further toward
			// ToUse.
			if(GetComponent<InteractionManager>().ToUse!=null)
			{
				Vector3 targetDir = GetComponent<InteractionManager> ().ToUse.transform.position - transform.position;
				Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, 2 * Time.deltaTime, 0.0f);
				transform.rotation = Quaternion.LookRotation (newDir);
			}
		}
	}

	public void SetIKOn(){
	}

	public void SetIkOff(){
	}

	/// <summary>
	/// Entry point for a pick or drop request. It flags the InteractionManager as busy and hides
	/// the walk button; PickInHand later shows the button again and clears the busy flag. Its
	/// else-if chain is order-sensitive, because the first matching name substring wins. For
	/// example, "Toolbox" matches the plant group and gets "pickupplant" before the later "Tool"
	/// branch is ever tested. Contains is case-sensitive, so "SchoolBag" does not match "bag".
	/// </summary>
	public void PickAnimate(){
		GetComponent<InteractionManager> ().isBussyinPicking = true;
		// Turning toward the target only when empty-handed keeps a drop from rotating the
		// character toward the held object.
		if (!Grabed) {
			lookRotate = true;
		}
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, false);
		// Items tagged wrongItem get the generic "pickitem" trigger whether held or not, and skip
		// all the name-based handling below.
		if (GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
		{
			if (GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem") && !Grabed)
			{
				animator.SetTrigger("pickitem");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem") && Grabed)
			{
				animator.SetTrigger("pickitem");
			} 
		}
        else
        {
			
			Debug.Log("this--->" + GetComponent<InteractionManager>().ToPickUp.gameObject.name);
			Debug.Log("\n Grabbed " + Grabed);
			// Hides each marker child (effect, glow, hint box, arrow, fire) that exists on the
			// target, so the item stops advertising itself once the player commits to it.
			if (GetComponent<InteractionManager>().ToPickUp.transform.FindChild("PickUpItemEffect"))
			{
				GetComponent<InteractionManager>().ToPickUp.transform.FindChild("PickUpItemEffect").gameObject.SetActive(false);
			}
			if (GetComponent<InteractionManager>().ToPickUp.transform.FindChild("glow"))
			{
				GetComponent<InteractionManager>().ToPickUp.transform.FindChild("glow").gameObject.SetActive(false);
			}
			if (GetComponent<InteractionManager>().ToPickUp.transform.FindChild("hint_box"))
			{
				GetComponent<InteractionManager>().ToPickUp.transform.FindChild("hint_box").gameObject.SetActive(false);
			}
			if (GetComponent<InteractionManager>().ToPickUp.transform.FindChild("arrowhead"))
			{
				GetComponent<InteractionManager>().ToPickUp.transform.FindChild("arrowhead").gameObject.SetActive(false);
			}
			if (GetComponent<InteractionManager>().ToPickUp.transform.FindChild("FireMobile"))
			{
				GetComponent<InteractionManager>().ToPickUp.transform.FindChild("FireMobile").gameObject.SetActive(false);
			}
			// Animals and the kid share a pair of carry animations: "petpick" when the hand is
			// empty and "petdrop" when something is already held.
			if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("RABBIT") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("CHICKEN") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Cat") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Kid")) && !Grabed)
			{
				animator.SetTrigger("petpick");
			}
			else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("RABBIT") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("CHICKEN") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Cat") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Kid")) && Grabed)
			{
				animator.SetTrigger("petdrop");
			}
			else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco5") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco4") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("tyre") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("cloths") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Plant")|| GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Toolbox")) && !Grabed)
			{
				animator.SetTrigger("pickupplant");
			}
			else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco5") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco4") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("tyre") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("cloths") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Plant")|| GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Toolbox")) && Grabed)
			{
				animator.SetTrigger("pickdownplant");
			}
			else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Crisps") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("ball") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("book") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("paper") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Sponge")
|| GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("FootBall") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("fireextinguisher")) && !Grabed)//pickitem animation
			{
				animator.SetTrigger("pickitem");
			}
			else if (FindObjectOfType<BoilWater>() && !Grabed)//jug
						{
				// The left-hand IK target is cleared and the right hand is aimed at the jug
				// handle. The handle comes from BoilWater when the sick_boilwater clone exists,
				// and from Level7Manager otherwise.
				FindObjectOfType<CharacterIK> ().Hand_Target_L = null;
				if (GameObject.Find ("sick_boilwater(Clone)")) {
					if(FindObjectOfType<BoilWater>().JugHandPos)
						FindObjectOfType<CharacterIK> ().Hand_Target_R = FindObjectOfType<BoilWater> ().JugHandPos;
				} else {
					
					FindObjectOfType<CharacterIK>().Hand_Target_R = FindObjectOfType<Level7Manager> ().JugHandPos;
				}
				FindObjectOfType<CharacterIK> ().LevelNo = 3;
				FindObjectOfType<CharacterIK> ().weight = 0.7f;
				FindObjectOfType<CharacterIK> ().isActiveIK = true;
				// PickInHand runs from JugPick2 after 0.5 s, so the hand reaches the handle at
				// weight 0.7 before the jug is parented.
				Invoke ("JugPick2",0.5f);
            }
			else if(FindObjectOfType<Level12aManager>())//fruits
            {
				animator.SetTrigger("FruitPick");
			}
			else if (FindObjectOfType<BoilWater>() && Grabed)
            {
				animator.SetBool("PickJug", false);
				SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
				if (!GameObject.Find ("sick_boilwater(Clone)")) {
					base.transform.CopyTransform (FindObjectOfType<Level7Manager> ().DropPosition);
					if (Grabed) {
						animator.SetTrigger ("WaterThrow");
						FindObjectOfType<BoilWater> ().WaterDroppedOnScreen ();
						Debug.Log (GameObject.Find ("sick_boilwater(Clone)"));

					}
				} else {
                    PickInHand();
				}
			}
			else if (GetComponent<InteractionManager>().ToPickUp.name.Contains("Shovel") && !Grabed)
			{
				// The pick is announced before the shovel reaches the hand; the 0.35 s Invoke lets
				// the animation start before PickInHand parents it.
				if (onPickItem!=null) {
					onPickItem("Shovel");
				}
				Invoke ("PickInHand", 0.35f);
				if (FindObjectOfType<CleanSnow>()) {
					FindObjectOfType<CleanSnow> ().StartCleaning ();
				}
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Sponge") && Grabed)
            {
				animator.SetTrigger("pickitem");
			}
			else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Meat") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Spray")) && !Grabed)
			{
				animator.SetTrigger("bbgdrop");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Meat") && Grabed)
			{
				animator.SetTrigger("bbgdrop");

			}
			else if (GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum") && !Grabed)
			{
				animator.SetTrigger("broomstill");

			}
			else if (GetComponent<InteractionManager>().ToPickUp.name.Contains("Shovel") && !Grabed)
			{
				if (onPickItem!=null) {
					onPickItem("Shovel");
				}
				animator.SetTrigger("pick");
				if (FindObjectOfType<CleanSnow>()) {
					FindObjectOfType<CleanSnow>().StartCleaning ();
				}
			}
			else if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Socks") && !Grabed) || (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Teddy")))
			{
				animator.SetTrigger("pickSocks");
                if (Constants.selectedLevel==LevelType.Level1)
                {
					FindObjectOfType<ArrowsController>().ActivateNextArrows();
				}
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Socks") && Grabed)
			{
				animator.SetTrigger("pickBottle");
				FindObjectOfType<SocksTask>().gameObject.GetComponent<Animator>().SetTrigger("pickBottle");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("DogFood") && !Grabed)
			{
				animator.SetTrigger("pickBottle");
				if (Constants.selectedLevel == LevelType.Level3)
				{
					FindObjectOfType<ArrowsController>().ActivateNextArrows();
				}
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("DogFood") && Grabed)
			{
				animator.SetTrigger("pickitem");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("bag") && !Grabed)
			{
				animator.SetTrigger("petpick");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("bag") && Grabed)
			{
				animator.SetTrigger("petdrop");
			}
            else if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("SchoolBag") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Baby")) && !Grabed)//schoolbag
            {
				animator.SetTrigger ("pickBag");
				if(Constants.selectedLevel == LevelType.Level2)
				{
					FindObjectOfType<ArrowsController>().ActivateNextArrows();
                }
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Baby")&& Grabed) 
			{
				animator.SetBool ("holdBag", false);
				PickInHand ();
			}
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("SchoolBag") && Grabed) 
			{
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, true);

				if (FindObjectOfType<GiveLunchToChildren> ()) {
					FindObjectOfType<GiveLunchToChildren> ().GiveLunch ();
				}
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Tool") && !Grabed)
			{
				animator.SetTrigger("pickitem");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Pipe") && !Grabed)
			{
				animator.SetTrigger("pickBag");
				FindObjectOfType<FixPipe>().glows[1].SetActive(true); 
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Gift") && !Grabed)
            {
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
				animator.SetTrigger("pickBag");
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Gift") && Grabed)
			{
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
				animator.SetTrigger("pickBag");
			}
			else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Tool") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Pipe")) && Grabed)
			{
				animator.SetBool("holdBag", false);
				PickInHand ();
			}
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Bowl") && !Grabed)

			{
				animator.SetBool ("holdBag", true);
				if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("new"))
				{
					GameObject.Find("shelf_place").GetComponent<BoxCollider>().enabled = true;
					GameObject.Find("shelf_place").transform.GetChild(0).gameObject.SetActive(true);
                }
				PickInHand ();
			} 
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("storyBook")&& !Grabed)
            {
				Debug.Log("story time");
				GameObject.Find("readstory").GetComponent<BoxCollider>().enabled = true;
				PickInHand();
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("storyBook") && Grabed)
			{
				PickInHand();
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("EnglishBook") && !Grabed)
			{
				Debug.Log("turning on iktoDrop");
				if (FindObjectOfType<study_level_manager>())
				{

					FindObjectOfType<study_level_manager>().switchOnCharacterIK(3);
				}
				PickInHand();
			}
			else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("EnglishBook") && Grabed)
			{
				Debug.Log("holding book");
				if (FindObjectOfType<study_level_manager>())
				{
					FindObjectOfType<study_level_manager>().switchOffCharacterIK();
				}
				PickInHand();
			}
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Bowl") && Grabed) {
				animator.SetBool ("holdBag", false);
				Debug.Log (GetComponent<InteractionManager> ().ToPickUp.gameObject.name);
				if (FindObjectOfType<study_level_manager> ()) {
					GameObject.Find("studyingGIRL").tag = "UseItem";
					FindObjectOfType<study_level_manager> ().switchOffCharacterIK ();
					PickInHand ();
					return;
				} else if (FindObjectOfType<MakeFoodTask> ()) {
					Debug.Log ("here to be ");
					// Only the exact name "chocolateBowl" completes the MakeFoodTask quest; other
					// bowls just drop.
					if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name == "chocolateBowl") {
						
						FindObjectOfType<QuestSystem>().TaskComplete(true);
					}
				}
				PickInHand ();
			
			} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("PlateBBQ") && !Grabed) {
				// Marks the grill's FindPetFood as having a plate before the plate is parented.
				GameObject.Find ("Grill").GetComponent <FindPetFood>().hasPlate = true;
				animator.SetBool ("holdBag", true);
				PickInHand ();


			} else if (GetComponent<InteractionManager>().ToPickUp.tag == "PickupItem" && basketInHand) 
			{
				transform.LookAt (GetComponent<InteractionManager> ().ToPickUp.transform);
				animator.SetBool ("BasketPicked", false);
				animator.SetTrigger ("ShoppingPick");
				PickInHand ();

			}
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("PaintBucket") && !Grabed) 
			{
				animator.SetTrigger ("pickBottle");
				// The bucket's BoxCollider is disabled as soon as the pick animation starts.
				GetComponent<InteractionManager> ().ToPickUp.gameObject.GetComponent<BoxCollider> ().enabled = false;
			}
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("PaintBucket") && Grabed) 
			{
				PickInHand ();
				animator.SetBool ("BasketPicked",false);
			}
			else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("PaintBrush")) 
			{
				animator.SetTrigger ("pickitem");
			}
			else
			{
				animator.SetTrigger("pick");
			}
        }

    }
	/// <summary>
	/// Picks up or drops InteractionManager.ToPickUp depending on Grabed. It is called from
	/// PickAnimate, from Invoke timers (JugPick2, the Shovel delay) and by name. On the pick
	/// branch, nothing happens when ToPickUp is null, and Grabed stays false.
	/// </summary>
	public void PickInHand()
	{
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, true);
		lookRotate = false;
		if (!Grabed) {
			if (GetComponent<InteractionManager> ().ToPickUp) {
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
				if (!GetComponent<InteractionManager> ().ToPickUp.CompareTag ("wrongItem")) {
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
				}
				// A NavMeshAgent, WanderingAI or Animator left running would keep moving the
				// carried object, so each one present is switched off while the object is in hand.
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<NavMeshAgent> ()) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<NavMeshAgent> ().enabled = false;
				}
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ()) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ().enabled = false;
				}
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<Animator> ()) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<Animator> ().enabled = false;
				}
				if (GetComponent<InteractionManager> ().ToPickUp != null) {
					if (GetComponent<InteractionManager> ().ToPickUp.CompareTag ("wrongItem")) {
						// Removing the Rigidbody stops physics from pulling a wrongItem out of the
						// hand; Unity destroys the component at the end of the frame.
						if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<Rigidbody> ())
							Destroy (GetComponent<InteractionManager> ().ToPickUp.GetComponent<Rigidbody> ());
					}
				}
				if (FindObjectOfType<Level13Manager> ()) {
					FindObjectOfType<Level13Manager> ().OnItemPicked (GetComponent<InteractionManager> ().ToPickUp.name);
				}
				if (GetComponent<InteractionManager>().ToPickUp.CompareTag("PickupItem"))
				{
					// Every name containing one of these substrings goes to the right hand, before
					// the exact-name basket, Plate and Socks checks are tried.
					if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Spray") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("pillow") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Crisps") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("bag") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("ball") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("book") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("paper") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Bowl") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Meat") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("tyre") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("RABBIT") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("CHICKEN") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Cat") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Toolbox") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Sponge") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("FootBall") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("vacuum") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Kid") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("cloths") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("fireextinguisher") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("DogFood") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("FruitChart") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Shovel") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Jug") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Pipe") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Tool") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Book") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Teddy"))
					{
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (RightHand.transform);
						if (GetComponent<InteractionManager>().ToPickUp.name.Contains("Shovel"))
						{
							GetComponent<InteractionManager> ().ToPickUp.transform.ResetLocalTransform ();
						}
					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name == "shopping_basket") {
						GetComponent<InteractionManager>().ToPickUp.transform.SetParent(LeftHand);
						basketInHand = true;
						GetComponent<InteractionManager> ().ToPickUp.GetComponent<ShoppingBasket> ().Items.SetActive (true);
					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name == "Plate") {
						 GetComponent<InteractionManager>().ToPickUp.transform.SetParent(LeftHand);
						 GetComponent<InteractionManager>().ToPickUp.GetComponent<PickPlate>().PlatePicked();
					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Socks"))
					{
						GetComponent<InteractionManager>().ToPickUp.transform.SetParent(RightHand.transform);
					}
					else
					{
						// Outside this list, names are matched in order. For example,
						// "PaintBucketGreen" matches none of the substrings above, so it reaches
						// the PaintBucket case, sets BasketPicked and goes to Hand.
						// PositionRotationBaseOnName then applies its exact-name offset.
						if ((GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Ball")||GetComponent<InteractionManager>().ToPickUp.name.Contains("Gift")) && FindObjectOfType<Level11bManager>())
						{ 
							SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
							FindObjectOfType<Level11bManager> ().ItemPicked ();
							GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (Hand.transform);
						}
						else if (GetComponent<InteractionManager>().ToPickUp.name.Contains("PaintBrush"))
						{
							GetComponent<InteractionManager>().ToPickUp.transform.SetParent(RightHand.transform);
							if (FindObjectOfType<WallBehavior>()) {
								FindObjectOfType<WallBehavior> ().StartBehavior ();
							}
						}
						else if (GetComponent<InteractionManager>().ToPickUp.name.Contains("PaintBucket"))
						{
							animator.SetBool ("BasketPicked", true);
							GetComponent<InteractionManager>().ToPickUp.transform.SetParent(Hand.transform);
						}
						else
						{
							GetComponent<InteractionManager>().ToPickUp.transform.SetParent(Hand.transform);
						}
					  
					}

					// Lights the drop target that matches this Deco item through the
					// DropPlaceTargets on the Positions object.
					if (GetComponent<InteractionManager>().ToPickUp.name.Contains("Deco"))
					{
						GameObject.Find("Positions").GetComponent<DropPlaceTargets>().ActivateGlow(GetComponent<InteractionManager>().ToPickUp.name,true);
					}
					if (FindObjectOfType<Level12aManager>())
					{
						FindObjectOfType<Level12aManager>().OnBookPicked();
					}
					// Deco1, Deco4 and Deco6 advance the objective at pick-up. Deco items are
					// excluded from the objective advance at drop and in SetPicked.
					if (GetComponent<InteractionManager>().ToPickUp.name == "Deco1" || GetComponent<InteractionManager>().ToPickUp.name == "Deco4" || GetComponent<InteractionManager>().ToPickUp.name == "Deco6")
					{
						SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
					}
				}
				else if (GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
				{
					GetComponent<InteractionManager>().ToPickUp.transform.SetParent(RightHand.transform);
				}
				// Placement must follow parenting, because PositionRotationBaseOnName writes local
				// coordinates relative to the new parent. Colliders are then disabled so the held
				// item does not block or re-trigger interactions.
				PositionRotationBaseOnName (GetComponent<InteractionManager> ().ToPickUp);
				SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, false);
				if (!GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
				{
					// SetPicked runs 1 s later and reads ToPickUp at that time, so a drop within
					// that second changes or cancels its work.
					Invoke ("SetPicked", 1f);
				}
				Grabed = true;
			}
		}
		else if (Grabed)
		{

			// Placing an item into a held basket: the item is parented to the basket (LeftHand's
			// first child) with its collider off and ToPickUp cleared. The method returns before
			// Grabed changes, so the basket stays held.
			if (basketInHand && GetComponent<InteractionManager>().ToPickUp.CompareTag("PickupItem"))
			{
				LeftHand.GetChild(0).GetComponent<ShoppingBasket>().OnItemPlaced(GetComponent<InteractionManager>().ToPickUp.gameObject);
				GetComponent<InteractionManager>().ToPickUp.transform.SetParent(LeftHand.GetChild(0));
				PositionRotationBaseOnName(GetComponent<InteractionManager> ().ToPickUp);
				GetComponent<InteractionManager>().ToPickUp.GetComponent<BoxCollider>().enabled = false;
				GetComponent<InteractionManager>().ToPickUp = null;
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
				GetComponent<InteractionManager>().isBussyinPicking = false;
				return;
			}

			// Objects with a NavMeshAgent, such as wandering animals, get their Animator back.
			// Navigation and wandering resume only if WanderingAI.enableNavmesh is set; otherwise
			// they are handled by their DropTask.
			if (GetComponent<InteractionManager>().ToPickUp.GetComponent<NavMeshAgent>())
			{
				if (GetComponent<InteractionManager>().ToPickUp.GetComponent<Animator>())
				{
					GetComponent<InteractionManager>().ToPickUp.GetComponent<Animator>().enabled = true;
				}
				if (GetComponent<InteractionManager>().ToPickUp.GetComponent<WanderingAI>().enableNavmesh)
				{
					GetComponent<InteractionManager>().ToPickUp.GetComponent<NavMeshAgent>().enabled = true;
					if (GetComponent<InteractionManager>().ToPickUp.GetComponent<WanderingAI>())
					{
						GetComponent<InteractionManager>().ToPickUp.GetComponent<WanderingAI>().enabled = true;
					}
					GetComponent<InteractionManager>().ToPickUp.transform.SetParent(null);
					GetComponent<InteractionManager>().ToPickUp = null;
					Grabed = false;
				}
				else
				{
					if (GetComponent<InteractionManager>().ToPickUp.GetComponent<DropTask>())
					{
						// The objective advances on drop only for items whose names avoid all of
						// these substrings, and never while a Level11bManager exists.
						if (!GetComponent<InteractionManager>().ToPickUp.name.Contains("Deco") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Plate") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("paper") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("spoon") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("book") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("bag") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Crisps") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("pillow") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("ball") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("banana") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Orange") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart") && !FindObjectOfType<Level11bManager>())
						{
							SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
						}
						GetComponent<PlayerController>().isBusy = false;
						GetComponent<InteractionManager>().ToPickUp.GetComponent<DropTask>().Drop();
						SetTriggerOnOrOff(GetComponent<InteractionManager>().ToPickUp, true);
						GetComponent<InteractionManager>().ToPickUp = null;
					}
					Grabed = false;
				}
				// Returning here skips the isBussyinPicking reset at the end of the method.
				return;
			}
			else
			{
				// For items with a DropTask, the colliders are passed false here, unlike the
				// animal path above, so they stay disabled after the drop.
				if (GetComponent<InteractionManager>().ToPickUp.GetComponent<DropTask>())/////////Main DropTask
				{
					if (!GetComponent<InteractionManager>().ToPickUp.name.Contains("Deco") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Plate") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("paper") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("spoon") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("book") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("bag") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Crisps") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("pillow") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("ball") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("banana") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Orange") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart") && !FindObjectOfType<Level11bManager>())
					{
						SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
					}
					GetComponent<InteractionManager>().ToPickUp.GetComponent<DropTask>().Drop();
					SetTriggerOnOrOff(GetComponent<InteractionManager>().ToPickUp, false);
					GetComponent<InteractionManager>().ToPickUp = null;
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
				}
                else if (FindObjectOfType<DogFoodTask>())
				{
					FindObjectOfType<DogFoodTask>().PutFood();
					SetTriggerOnOrOff(GetComponent<InteractionManager>().ToPickUp, true);
					GetComponent<InteractionManager>().ToPickUp = null;
					SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
					SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
				}
				else if (FindObjectOfType<GiveLunchToChildren> ()) {
					FindObjectOfType<GiveLunchToChildren> ().GiveLunch ();
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
				}
				else//to drop in scene
				{
					// The BBQ plate is never released: the method returns with Grabed still true
					// and holdBag set, so the character keeps carrying it.
					if(GetComponent<InteractionManager>().ToPickUp.name.Equals("PlateBBQ"))
					{
						SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
						GetComponent<InteractionManager>().isBussyinPicking = false;
					GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("holdBag", true);
					return;
					}
					SetTriggerOnOrOff(GetComponent<InteractionManager>().ToPickUp, true);
					GetComponent<InteractionManager>().ToPickUp.transform.SetParent (null);
				// In the school scene the English book is hidden and anything else is worn as the
				// school bag. In the study scene the item is moved to bagpos. Either way it is
				// untagged, so later CompareTag("PickupItem") checks no longer match it.
				if (GameObject.Find ("goingToSchool(Clone)") && GetComponent<InteractionManager> ().ToPickUp.transform.name.Contains ("EnglishBook")) {
					GetComponent<InteractionManager> ().ToPickUp.SetActive (false);

				} else if (GameObject.Find("goingToSchool(Clone)")) {
                    Debug.LogError("called as found");
					FindObjectOfType<study_level_manager>().wearSchool_Bag(GetComponent<InteractionManager>().ToPickUp.transform);
                    GetComponent<InteractionManager>().ToPickUp.tag = "Untagged";
				} else if (FindObjectOfType<study_level_manager>()) {
					GetComponent<InteractionManager>().ToPickUp.transform.CopyTransform (FindObjectOfType<study_level_manager> ().bagpos);
						GetComponent<InteractionManager> ().ToPickUp.tag = "Untagged";
				}
					GetComponent<InteractionManager>().ToPickUp = null;

				}
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
				Grabed = false;
			}
		}
			// Runs after both the pick and the drop branches; the early returns above clear the
			// flag themselves where they do so at all.
			GetComponent<InteractionManager>().isBussyinPicking = false;
	}


	/// <summary>
	/// Invoked 1 s after a successful pick. Each step is skipped when ToPickUp has been cleared in
	/// the meantime. For example, a held "RABBIT" matches none of the excluded names, so unless
	/// Level11bManager exists, the objective advances here, one second after pick-up.
	/// </summary>
	private void SetPicked(){ 
		if(GetComponent<InteractionManager> ().ToPickUp != null){
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide (_tutorial.PickUp, false);
			if (GetComponent<InteractionManager> ().ToPickUp.transform.FindChild ("glow")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.FindChild ("glow").gameObject.SetActive (false);
			}
			// Level2Tutorial is turned off only if it is active in the hierarchy.
			if (SingletonForScripts<TutorialManager>.Instance.Level2Tutorial.activeInHierarchy) {
				SingletonForScripts<TutorialManager>.Instance.Level2Tutorial.SetActive (false);
			} 
			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ()) {
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
			}if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<FindTask> ()) {
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<FindTask> ().Picked ();
			}if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<ThrowBall> ()) {
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<ThrowBall> ().Throw ();
			}
		}
		if (GetComponent<InteractionManager>().ToPickUp != null && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Deco") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Plate") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("paper") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("spoon") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("book") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("bag") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Crisps") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("pillow") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("ball") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("banana") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Orange") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("LunchBox") && !FindObjectOfType<Level11bManager>())
		{
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
		}
	}
	/// <summary>
	/// Writes local position and rotation relative to the parent chosen in PickInHand. Exact names
	/// are tested before substrings, and the first match wins. The basketInHand case sits ahead of
	/// most entries. For example, "Crisps_D" picked while the basket is held gets zero offsets and
	/// half scale instead of its own offset. Unmatched names fall back to zero position and
	/// rotation.
	/// </summary>
	private void PositionRotationBaseOnName(GameObject g)
	{
		if (g .name == "Deeppan") {
			g.transform.localPosition = new Vector3 (-0.023f, 0.059f, 0.053f);
			g.transform.localEulerAngles = new Vector3 (60.75f, 35.77f, 146.73f);
		} else if (g.name == "RABBIT") {
			g.transform.localPosition = new Vector3 (-0.025f, 0.075f, -0.098f);
			g.transform.localEulerAngles = new Vector3 (22.298f, 337.540f, 253.740f);
		} else if(g.name=="CHICKEN"){
			g.transform.localPosition = new Vector3 (0.073f, -0.13f, -0.21f);
			g.transform.localEulerAngles = new Vector3 (340.500f, 68.750f, 044.148f);
		}else if(g.name=="Cat"){
			g.transform.localPosition = new Vector3 (0.075f, -0.1337f, -0.297f);
			g.transform.localEulerAngles = new Vector3 (22.427f, 36.947f, 21.435f);
		}else if(g.name=="Toolbox"){
			g.transform.localPosition = new Vector3 (0.152f, 0.217f, 0.092f);
			g.transform.localEulerAngles = new Vector3 (0.7915f, 274.470f, 266.700f);
		}else if(g.name=="Plant"){
			g.transform.localPosition = new Vector3 (0.077f, 0.067f, -0.359f);
			g.transform.localEulerAngles = new Vector3 (42.178f, 344.38f, 343.880f);
		}else if(g.name=="cloths"){
			g.transform.localPosition = new Vector3 (0, 0.15f, 0.1f);
			g.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}else if(g.name=="tyre"){
			g.transform.localPosition = new Vector3 (0.06f, 0.178f, 0.142f);
			g.transform.localEulerAngles = new Vector3 (34.700f, 347.56f, 084.25f);
		}else if(g.name=="Broom"){
			g.transform.localPosition = new Vector3 (0.053f, 0.029f, 0.044f);
			g.transform.localEulerAngles = new Vector3 (72.040f, 133.12f, 221.830f);
		}else if(g.name=="Bowl"){
			// In the study level a bowl sits at the hand origin, and the girl is re-tagged UseItem
			// so she can receive it.
			if (FindObjectOfType<study_level_manager> ()) {
				GameObject.Find("studyingGIRL").tag = "UseItem";
				g.transform.localPosition = Vector3.zero;
				g.transform.localEulerAngles = Vector3.zero;
			} else {
				g.transform.localPosition = new Vector3 (0.031f, 0.008f, 0.122f);
				g.transform.localEulerAngles = new Vector3 (01.820f, 086.060f, 22.450f);
			}
		}else if(g.name=="fireextinguisher"){
			g.transform.localPosition = new Vector3 (-0.495f, -0.057f, 0.098f);
			g.transform.localEulerAngles = new Vector3 (-4.260f, 091f, 190.790f);
		}else if(g.name=="Kid"){
			g.transform.localPosition = new Vector3 (0.119f, 0.056f, -0.268f);
			g.transform.localEulerAngles = new Vector3 (351.6001f, 288.3f, 277.000f);
		}else if(g.name=="Socks"){
			g.transform.localPosition = new Vector3 (0.032f, 0f, -0.031f);
			g.transform.localEulerAngles = new Vector3 (270.0f, 310.151f, 0);
		}else if(g.name=="shopping_basket")
		{
			g.transform.localPosition = new Vector3 (0, -0.4f, 0f);
			g.transform.localEulerAngles = new Vector3 (0.0f, 90.0f, 0.0f);
			// Besides placing the basket, this switches the Animator into its basket-carry state.
			animator.SetBool ("BasketPicked", true);
		}else if(g.name=="DogFood")
		{
			g.transform.localPosition = new Vector3 (0, 0f, 0f);
			g.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, 90f);
		}else if(g.name=="SchoolBag")
		{
			g.transform.localPosition = new Vector3 (-0.066f, 0.081f, -0.119f);
			g.transform.localEulerAngles = new Vector3 (38.1991f, 209.7468f, 68.66059f);
		}else if(g.name=="WaterBottle")
		{
			g.transform.localPosition = new Vector3 (0, 0f, 0f);
			g.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, 270f);
		}else if (g.name.Contains ("Toaster")){
			g.transform.localPosition = new Vector3 (-0.03f, 0.23f, 0f);
			g.transform.localEulerAngles = new Vector3 (343f, 86.06023f, 22.45013f);
		}else if (basketInHand) 
		{
			g.transform.localPosition = Vector3.zero;
			g.transform.localEulerAngles = Vector3.zero;
			g.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		} else if (g.name == "Plate") {
			g.transform.localPosition = new Vector3 (-0.1f,0,0);
			g.transform.localEulerAngles = new Vector3(90,0,0);
		} else if (g.name == "Crisps_D") {
			g.transform.localPosition = new Vector3 (0.1f, -0.02f, -0.16f);
			g.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		} else if (g.name.Contains ("Crisps_C")) {
			g.transform.localPosition = new Vector3 (0.1f, -0.02f, 0.17f);
			g.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		} else if (g.name == "banana") {
			g.transform.localPosition = new Vector3 (0f,0f,0f);
			g.transform.localEulerAngles = new Vector3 (90f,270f,0f);
		}else if (g.name == "Baby") {
			g.transform.localPosition = new Vector3 (-0.328f,-0.15f,-0.089f);
			g.transform.localEulerAngles = new Vector3 (359.840f,342.300f,311.080f);
		}
		else if (g.name == "TeddySitting") {
			g.transform.localPosition = new Vector3 (0,0,0);
			g.transform.localEulerAngles = new Vector3(90.0f,-90.0f,0.0f);
		}else if (g.name == "PaintBucketGreen") {
			g.transform.localPosition = new Vector3 (-0.073f,-0.446f,0.209f);
			g.transform.localEulerAngles = new Vector3(13.15548f,98.62466f,337.3539f);
		} else if (g.name == "PaintBrush") {
			g.transform.localPosition = new Vector3 (-0.064f,-0.007f,0f);
			g.transform.localEulerAngles = new Vector3(0f,0f,-90f);
		} else if (g.name .Contains("Poster")) {
			g.transform.localPosition = new Vector3 (-0.1f,0f,0f);
			g.transform.localEulerAngles = new Vector3(0f,0f,0f);
		} else if (g.name.Contains ("Meat")) {
			g.transform.localPosition = new Vector3 (-0.05f,0.01f,0f);
			g.transform.localEulerAngles = new Vector3 (90.0f,0f,0f);
		} else if (g.name.Contains ("vacuum")) 
		{
				g.transform.localPosition = new Vector3 (-0.736f,0.358f,-0.309f);
				g.transform.localEulerAngles = new Vector3 (67.643f,248.48f,182.79f);
				
		}
        else if ((g.name.Contains("chocolate") || g.name.Contains("bread")) && basketInHand)
        {
			g.transform.localPosition = new Vector3(-0.736f, 0.358f, -0.309f);
			g.transform.localEulerAngles = new Vector3(67.643f, 248.48f, 182.79f);
        }
		
		else if (g.name.Contains ("Tool")) {
			g.transform.localPosition = new Vector3 (-0.036f,-0.028f,0.213f);
			g.transform.localEulerAngles = new Vector3 (270f,0f,0f);
		} else if (g.name.Contains("Book")) {
			g.transform.localPosition = new Vector3 (-0.101f,0.027f,0.04f);
			g.transform.localEulerAngles = new Vector3(358.6f,354.3441f,354.4f);
		} else if (g.name.Contains ("BirdFeeder")) {
			g.transform.localPosition = new Vector3 (-0.24f,0.075f,-0.013f);
			g.transform.localEulerAngles = new Vector3 (0,90f,90f);
		} else if (g.name.Contains ("CorrectPipe")) {
			g.transform.localPosition = new Vector3 (0,0.3f,0);
			g.transform.localEulerAngles = new Vector3 (0,0,300f);
		} else if (g.name.Contains("bowl")||g.name.Contains("Bowl")) {
			g.transform.localPosition = new Vector3 (0,0.2f,0);
			g.transform.localEulerAngles = new Vector3 (0,0,0);
		} else if (g.name.Contains("Egg")) {
			g.transform.localPosition = new Vector3 (0,0.01f,0.02f);
			g.transform.localEulerAngles = new Vector3 (0,0,90f);
		} else {
			g.transform.localPosition = Vector3.zero;
			g.transform.localEulerAngles = Vector3.zero;
		}
	}
	/// <summary>
	/// Public, taking the name of the item to position. It clears the PlayerController's busy flag
	/// first. Spray1 gets a fixed hand offset, while Spray2 is zeroed and also stops the
	/// MorteinController spray.
	/// </summary>
	public void SetPosition(string name){
		GetComponent<PlayerController> ().isBusy = false;
		if (name.Contains ("Spray")) {
			if (name.Equals ("Spray1")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = new Vector3 (0.112f,-0.022f,0.068f);
				GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = new Vector3 (0,270f,0);
			} else if(name.Equals("Spray2")){
				GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = Vector3.zero;
				GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles =Vector3.zero;
				FindObjectOfType<MorteinController> ().StopSpray ();
			}
		}
		// Gift, SchoolBag, Pipe and Baby invert holdBag on each call, so paired calls at pick and
		// at drop turn the carry pose on and then off. With nothing held, holdBag is forced off.
		if (GetComponent<InteractionManager> ().ToPickUp) {
			if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Gift")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
				GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
			} else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("SchoolBag") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Pipe")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));

			} else if (GetComponent<InteractionManager>().ToPickUp.name.Contains("Baby")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
			}
		} else {
			animator.SetBool ("holdBag",false);
		}
	}
	/// <summary>
	/// Sets every BoxCollider on the object itself (not its children) to the given state; a null or
	/// destroyed object is ignored.
	/// </summary>
	private void SetTriggerOnOrOff(GameObject g, bool value){
		if (!g) {
			return;
		}
		foreach (var item in g.GetComponents<BoxCollider>()) {
			item.enabled = value;
		}
	}
	/// <summary>
	/// Sets the basket pose before PickInHand runs, then frees the player from the busy state.
	/// </summary>
	private void ShoppingTask(){
		animator.SetBool ("BasketPicked", true);
		PickInHand ();
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
	}
	private void StickPoster(){
		// Resets the poster only when the current use target carries a PostTask.
		if (GetComponent<InteractionManager> ().ToUse && GetComponent<InteractionManager> ().ToUse.GetComponent<PostTask> ()) {
			GetComponent<InteractionManager> ().ToUse.GetComponent<PostTask> ().ResetPoster ();
		}
	}
	private void ShoppingItemPicked(){
		
		animator.SetBool ("BasketPicked", true);
	}
	private void EndPoster(){
		GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
	}
	/// <summary>
	/// Assumes a CleanSnow exists in the scene when called.
	/// </summary>
	private void EndShovel()
	{
		FindObjectOfType<CleanSnow> ().EndShovel ();
	}
	public void PlayerThrowSnowBall()
	{
		// Looks up SnowPlayer and forwards the throw to its PlayerSnowBall when the object exists.
		if(GameObject.Find("SnowPlayer")!=null)
		GameObject.Find ("SnowPlayer").GetComponent<PlayerSnowBall> ().PlayerThrowSnowBall ();
	}
	/// <summary>
	/// Two-stage. The first call activates the first descendant whose name contains "Effect"
	/// (inactive ones are included) and plays the throw sound. Every later call advances the
	/// objective, destroys the held jug and clears Grabed.
	/// </summary>
	public void WaterThrow()
	{
		if (!waterThrowen) {
			waterThrowen = true;
			Transform[] components = FindObjectOfType<InteractionManager> ().ToPickUp.GetComponentsInChildren<Transform> (true);
			foreach (var t in components) {
				if (t.name.Contains ("Effect")) {
					t.gameObject.SetActive (true);
					break;
				}
			}
			SingeltonBase<SoundManager> .Instance.PlaySound(GameManager.SoundState.THROWWATER);
		} else {
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
			Destroy (GetComponent<InteractionManager> ().ToPickUp);
			GetComponent<InteractionManager> ().ToPickUp = null;
			Grabed = false;
		}
	}
	/// <summary>
	/// Second stage of the jug pick, run 0.5 s after PickAnimate. It parents the jug via PickInHand
	/// and drops the IK weight to 0. It then retargets the right hand to the HandPostion object,
	/// which in the sick_boilwater scene is first given a fixed local pose, and raises the weight
	/// to 0.8 to hold the carry pose.
	/// </summary>
	void JugPick2()
	{
		PickInHand ();
		FindObjectOfType<CharacterIK> ().weight = 0.0f;
		FindObjectOfType<CharacterIK> ().Hand_Target_L = null;
		if (GameObject.Find ("sick_boilwater(Clone)")) {
			Transform hand = GameObject.Find ("HandPostion").transform;
			hand.localPosition = new Vector3 (0.16f, 1.16f, 0.294f);
			hand.localEulerAngles = new Vector3 (0, 0, -62.9424f);

			FindObjectOfType<CharacterIK> ().Hand_Target_R = hand;
			FindObjectOfType<CharacterIK> ().weight = 0.8f;	
		} else {
			FindObjectOfType<CharacterIK> ().Hand_Target_R = GameObject.Find ("HandPostion").transform;
			FindObjectOfType<CharacterIK> ().weight = 0.8f;
		}
	}
}
