/*
 * Polls the first touch and mouse button 0 every frame and maps a drag of more than 40 pixels from
 * the press point to one move, jump or slide. combatSystemOn sends moves to HeroScript or
 * HeroCombat, and isCameraInFrontview mirrors left and right onto hero. The shared swiped flag
 * lets each press fire only once until the touch ends, is cancelled or the button is released.
 * Taps are not read from polling; they arrive through FingerGestures.OnFingerTap, which OnEnable
 * subscribes and OnDisable removes. The swipe and drag handlers also gate moves on
 * hero.canMoveLeft and canMoveRight. OnEnable subscribes only the tap handler.
 */
using UnityEngine;
using UnityEngine.UI;
public class InputScript : MonoBehaviour {
	
	public Text DebugText;
	public Text ResultText;
	private	Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;
	public float swipeVal;
	/// <summary>
	/// Shared by touch, mouse and the gesture handlers, so a gesture from one source also blocks
	/// the others until a release resets it.
	/// </summary>
	public bool swiped;
	public HeroScript hero;
	public HeroCombat heroCombat;
	/// <summary>
	/// Index of the finger whose drag is being followed; -1 means none.
	/// </summary>
	private int dragFingerIndex = -1;
	public bool isCameraInFrontview;
	public bool combatSystemOn;

	// Update is called once per frame
	void Update () {
	
			// Both modes stop polling while the game is paused; with combat off, a stopped hero
			// also blocks input.
			if(combatSystemOn == false)
			{
				if(hero.isHeroStoped == false && hero.isGamePaused ==false)
				{
					SwipeTouch ();
					// Both sources run every frame and write the same press positions and swiped
					// flag.
					SwipeMouse ();
				}
			}
			else
			{
				if(hero.isGamePaused ==false)
				{
					SwipeTouch ();
					SwipeMouse ();
				}
			}
	}
	public void SwipeTouch ()
	{
		if(Input.touchCount != 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				print ("TOUCH BEGIN");
				firstPressPos = Input.GetTouch (0).position;
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				print ("TOUCH MOVING");
				secondPressPos =Input.GetTouch (0).position;
				currentSwipe = new Vector2(secondPressPos.x -firstPressPos.x,secondPressPos.y - firstPressPos.y);
				
				// There is no vertical limit on the horizontal tests, and they are checked first,
				// so (45, 200) moves right rather than jumping. Only offsets within ±40 on x reach
				// the vertical tests.
				if(currentSwipe.x > 40)
				{
					if(swiped == false)
					{
						
						swiped = true;
						
						if(isCameraInFrontview == false)
						{
							if(combatSystemOn == false)
							{
								hero.MoveHeroRight();
							}
							else
							{
								heroCombat.MoveHeroRight();
							}
						}
						else
						{
							hero.MoveHeroleft();
							print ("Left");
						}
						
					}
				}
				else if(currentSwipe.x <-40)
				{
					if(swiped == false)
					{
						
						swiped = true;
						
						if(isCameraInFrontview == false)
						{
							if(combatSystemOn == false)
							{
								hero.MoveHeroleft();
							}
							else
							{
								heroCombat.MoveHeroleft();
							}
						}
						else
						{
							hero.MoveHeroRight();
						}
						
					}
				}
				else if(currentSwipe.y >40)
				{
					print ("TOUCH SWIPE UP DETECTED");
					
					if(swiped ==false)
					{
						
						swiped = true;
						print ("Up");
						if(combatSystemOn == false)
						{
							hero.HeroJump();
						}
						else
						{
							heroCombat.MoveHeroUp();
						}
						
					}
					
				}
				else if(currentSwipe.y <-40)
				{
					print ("TOUCH SWIPE DOWN DETECTED");
					if(swiped ==false)
					{
						swiped = true;
						print ("Down");
						if(combatSystemOn == false)
						{
							
							hero.SlideDownHero();
						}
						else
						{
							heroCombat.MoveHeroDown();
						}
					}
					
				}
			}
			
			// Canceled also clears the latch, so an interrupted touch does not leave swipes
			// blocked for the next one.
			if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				print ("TOUCH END");
				swiped = false;
			}
		}
	
	}

	// This part of the script is for PC Build since there are no touch input, the mouse button is used as 
	// the input for the game

	public void SwipeMouse()
	{
		// We check if the mouse button is pressed
		if(Input.GetMouseButtonDown(0))
		{
			// Save the position into the first position vector
			firstPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			
		}
		// If the button is pressed we check for where we have moved the mouse
		if(Input.GetMouseButton(0))
		{
			
			// We save the second position 
			secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			
			// Create a vector from where the first and second (current) position is
			currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
			
			// Swipe Right
			if(currentSwipe.x > 40)
			{
				if(swiped == false)
				{
					swiped = true;

					if(isCameraInFrontview == false)
					{	
						if(combatSystemOn == false)
						{
							hero.MoveHeroRight();
						}
						else
						{
							heroCombat.MoveHeroRight();
						}
					}
					else
					{
						hero.MoveHeroleft();
						print ("Left");
					}
					
				}
			}
			// Swipe Left
			else if(currentSwipe.x <-40)
			{
				if(swiped == false)
				{
					swiped = true;
					
					if(isCameraInFrontview == false)
					{
						if(combatSystemOn == false)
						{
							hero.MoveHeroleft();
						}
						else
						{
							heroCombat.MoveHeroleft();
						}
					}
					else
					{
						hero.MoveHeroRight();
					}
				}
			}
			
			else if(currentSwipe.y >40)
			{
				if(swiped ==false)
				{
					swiped = true;
					if(combatSystemOn == false)
					{
						hero.HeroJump();
					}
					else
					{
						heroCombat.MoveHeroUp();
					}
				}
				
			}
			else if(currentSwipe.y <-40)
			{
				if(swiped ==false)
				{
					swiped = true;
					
					if(combatSystemOn == false)
					{
						hero.SlideDownHero();
					}
					else
					{
						heroCombat.MoveHeroDown();
					}
				}
				
			}
			
		}
		
		// Mouse release is the only reset for mouse swipes.
		if(Input.GetMouseButtonUp(0))
		{
			swiped = false;
		}
	}

	void OnEnable ()
	{
		Debug.Log("Registering finger gesture events from C# script");
		// Pairing this with the removal in OnDisable stops taps from reaching a disabled component
		// and avoids a second subscription when it is enabled again.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	void OnDisable ()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}
	private void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount){
		// Any tap count of one or more is treated the same, so a double tap gives a single call.
		if(tapCount >= 1)
		{
			if(hero.myLevelUIManager.isPointerEnterPauseButton == false)
			{
				if(combatSystemOn == false)
				{
					// Attacks only when no enemy is chasing, the hero can attack and the slide
					// tutorial is off. The combat shield below has none of these checks.
					if(hero.myGameManager.isEnemyChasingHero == false && hero.canAttack == true && hero.myGameManager.isTutSlideOn == false)
					{
						hero.Attack();
					}
				}
				else
				{
					heroCombat.HeorShieldActivate();
				}
			}
		}
	}
	public void Close ()
	{
	}
	/// <summary>
	/// Uses the gesture library's direction instead of pixel thresholds. Left and right also
	/// require the matching canMove flag, and in front view the flag checked is the one for the
	/// mirrored direction.
	/// </summary>
	private void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity){
		// Swipe Right
		if(direction == FingerGestures.SwipeDirection.Right)
		{
			swiped = true;
			if(isCameraInFrontview == false)
			{
				if(hero.canMoveRight == true)
				{
					if(combatSystemOn == false)
					{
						hero.MoveHeroRight();
					}
					else
					{
						heroCombat.MoveHeroRight();
					}
				}
			}
			else
			{
				if(hero.canMoveLeft == true)
				{
					hero.MoveHeroleft();
				}
				print ("Left");
			}
		}
		// Swipe Left
		else if(direction == FingerGestures.SwipeDirection.Left)
		{
			swiped = true;
			if(isCameraInFrontview == false)
			{
				if(hero.canMoveLeft == true)
				{
					if(combatSystemOn == false)
					{
						hero.MoveHeroleft();
					}
					else
					{
						heroCombat.MoveHeroleft();
					}
				}
			}
			else
			{
				if(hero.canMoveRight == true)
				{
					hero.MoveHeroRight();
				}
			}
			
		}
		else if(direction == FingerGestures.SwipeDirection.Up)
		{
			swiped = true;
			if(combatSystemOn == false)
			{
				hero.HeroJump();
			}
			else
			{
				heroCombat.MoveHeroUp();
			}
		}
		else if(direction == FingerGestures.SwipeDirection.Down)
		{
			swiped = true;
			print ("Down");
			if(combatSystemOn == false)
			{
				hero.SlideDownHero();
			}
			else
			{
				heroCombat.MoveHeroDown();
			}
		}
	}
	private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos){
		
		// Records the finger so that move and end events from other fingers are ignored.
		dragFingerIndex = fingerIndex;
		
	}
	private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta){
		if(fingerIndex == dragFingerIndex)
		{
			
			print (delta);
			
			// Delta is tested per event with a tight cross-axis limit of 10, so a diagonal step
			// such as (15, 12) matches no branch and does nothing.
			if(delta.x > 10 && delta.y > -10 && delta.y < 10)
			{
				print ("MOve RIght");
				if(swiped == false)
				{
					swiped = true;
					if(isCameraInFrontview == false)
					{
						if(hero.canMoveRight == true)
						{
							if(combatSystemOn == false)
							{
								hero.MoveHeroRight();
							}
							else
							{
								heroCombat.MoveHeroRight();
							}
						}
					}
					else
					{
						if(hero.canMoveLeft == true)
						{
							hero.MoveHeroleft();
						}
						print ("Left");
					}
					
				}
			}
			else if(delta.x < -10 && delta.y > -10 && delta.y < 10)
			{
				print ("MOve Left");
				if(swiped == false)
				{
					swiped = true;
					
					if(isCameraInFrontview == false)
					{
						if(hero.canMoveLeft == true)
						{
							if(combatSystemOn == false)
							{
								hero.MoveHeroleft();
							}
							else
							{
								heroCombat.MoveHeroleft();
							}
						}
					}
					else
					{
						if(hero.canMoveRight == true)
						{
							hero.MoveHeroRight();
						}
					}
				}
			}
			
			else if(delta.y > 10 && delta.x > -10 && delta.x < 10)
			{
				print ("MOve up");
				
				if(swiped ==false)
				{
					
					swiped = true;
					if(combatSystemOn == false)
					{
						hero.HeroJump();
					}
					else
					{
						heroCombat.MoveHeroUp();
					}
				}
				
			}
			else if(delta.y <-10 && delta.x > -10 && delta.x < 10)
			{
				print ("MOve down");
				// Unlike the other three directions, this branch does not check swiped, so every
				// matching move event slides again.
				swiped = true;
				if(combatSystemOn == false)
				{
					hero.SlideDownHero();
				}
				else
				{
					heroCombat.MoveHeroDown();
				}
				
			}
		}
	}
	private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos){
		if(fingerIndex == dragFingerIndex)
		{
			// Only the tracked finger's end clears the drag and the latch; ends from other fingers
			// leave both unchanged.
			dragFingerIndex = -1;
			swiped = false;
		}
	}
}
