/*
 * Reads the first touch each frame and turns its drag from the press point into one lane move,
 * jump or slide, or, when it is released without a swipe, into an attack or a shield.
 * combatSystemOn picks the receiver: HeroScript when off, HeroCombat when on. isCameraInFrontview
 * swaps left and right and always sends the move to hero. isReady latches after the first gesture
 * of a touch, so a long drag fires once, and it is cleared on release unless the pointer is over
 * the pause button. Swipe applies the same rules to mouse button 0, with a fixed vertical limit of
 * 30.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public HeroScript hero;
	public HeroCombat heroCombat;
	
	private Vector3 startPos;
	private Vector3 endPos;
	private float constVal;
	private float gap;
	private float angle;
	/// <summary>
	/// True once the current press has fired a gesture, and it blocks every further gesture until
	/// release.
	/// </summary>
	private bool isReady;
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;
	public bool isCameraInFrontview;
	public bool combatSystemOn;
	/// <summary>
	/// Vertical tolerance for horizontal swipes: a right swipe needs y below it and a left swipe
	/// needs y above its negative.
	/// </summary>
	private int swipeVal;
	/// <summary>
	/// Whether the release should count as a tap; any swipe branch clears it.
	/// </summary>
	private bool tapnow;


	void Start ()
	{

		if(combatSystemOn == false)
		{
			swipeVal = 30;
		}
		else
		{
			swipeVal = 30;
		}


	}
	void Update (){
		// With combat off, input is ignored while the hero is stopped. Combat mode always polls.
		if(combatSystemOn == false)
		{
			if(!hero.isHeroStoped)
			{
				SwipeTouch ();
			}
		}
		else
		{
			SwipeTouch ();
		}

	}
	public void SwipeTouch ()
	{
		if(Input.touchCount > 0)
		{
			// A new press stores the origin and assumes a tap until the drag leaves the dead zone.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				
				firstPressPos = Input.GetTouch (0).position;
				tapnow = true;
				
			}if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				
				secondPressPos =Input.GetTouch (0).position;
				// Measured from the press point, not from the last frame, so slow drags build up
				// across frames.
				currentSwipe = new Vector2(secondPressPos.x -firstPressPos.x,secondPressPos.y - firstPressPos.y);
				
				// Horizontal tests run first, so a diagonal drag of (60, -70) passes here (y < 30)
				// and moves right instead of sliding.
				if(currentSwipe.x > 50 && currentSwipe.y <swipeVal)
				{
					
					tapnow = false;
					if(isReady ==false)
					{
						if(isCameraInFrontview == false)
						{
							isReady =true;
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
							// Front view mirrors the screen, so a right drag moves the hero left.
							isReady =true;
							hero.MoveHeroleft();
							print ("Left");
						}
						
					}
				}
				else if(currentSwipe.x <-50 && currentSwipe.y >-swipeVal)
				{
					
					tapnow = false;
					if(isReady ==false)
					{
						if(isCameraInFrontview == false)
						{
							isReady =true;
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
							isReady =true;
							hero.MoveHeroRight();
						}
						
					}
				}
				else if(currentSwipe.y >50 && currentSwipe.x >-50)
				{
					
					tapnow = false;
					
					if(isReady == false)
					{
						
						isReady = true;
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
				else if(currentSwipe.y <-50 &&  currentSwipe.x <50)
				{
					
					tapnow = false;
					
					if(isReady == false)
					{
						isReady = true;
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
				else
				{
					
					// A drag still inside the dead zone counts as a tap, unless this touch has
					// already swiped. A new touch starts as a tap.
					tapnow = !isReady;
				}
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// A release over the pause button neither attacks nor clears isReady, so the next
				// swipe, and a tap that moves, stay blocked until a release elsewhere.
				if(hero.myLevelUIManager.isPointerEnterPauseButton == false )
				{
					isReady = false;
					// Taps do nothing while an enemy is chasing the hero, but isReady is still
					// cleared.
					if(tapnow == true && hero.myGameManager.isEnemyChasingHero == false)
					{
						print ("tap");
						if(combatSystemOn == false)
						{
							hero.Attack();
							print ("ATTACK");
						}
						else
						{
							heroCombat.HeorShieldActivate();
						}
					}
				}
				
			}
			
		}
		
	}

	public void Swipe()
	{
		// We check if the mouse button is pressed
		if(Input.GetMouseButtonDown(0))
		{
			// The same frame also satisfies GetMouseButton with a zero offset, which lands in the
			// dead-zone branch and sets tapnow back to true.
			tapnow = false;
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
			currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x,secondPressPos.y - firstPressPos.y);
			
			// Swipe Right
			if(currentSwipe.x > 50 && currentSwipe.y <30)
			{
				
				tapnow = false;
				if(isReady ==false)
				{
					if(isCameraInFrontview == false)
					{
						isReady =true;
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
						isReady =true;
						hero.MoveHeroleft();
						print ("Left");
					}
					
				}
			}
			// Swipe Left
			else if(currentSwipe.x < -50 && currentSwipe.y >-30)
			{
				
				tapnow = false;
				if(isReady ==false)
				{
					if(isCameraInFrontview == false)
					{
						isReady =true;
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
						isReady =true;
						hero.MoveHeroRight();
					}
					
				}
				
			}
			
			else if(currentSwipe.y >30 && currentSwipe.x >-50)
			{
				
				tapnow = false;
				if(isReady == false)
				{
					
					isReady = true;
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
			else if(currentSwipe.y <-30 &&  currentSwipe.x <50)
			{
				
				tapnow = false;
				
				if(isReady == false)
				{
					isReady = true;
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
			else
			{

				// Unlike the touch path, a drag that returns to the dead zone sets tapnow again
				// even after a swipe, so its release attacks.
				tapnow = true;
			}
			
		}

		if(Input.GetMouseButtonUp(0))
		{	
			if(hero.myLevelUIManager.isPointerEnterPauseButton == false)
			{
		  
			// Stores the release point but nothing here reads it afterwards.
			secondPressPos = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			isReady = false;
				if(tapnow == true && hero.myGameManager.isEnemyChasingHero == false)
				{
					print ("tap");
					if(combatSystemOn == false)
					{
						hero.Attack();
						print ("ATTACK");
					}
					else
					{
						heroCombat.HeorShieldActivate();
					}
				}
			}
		}

	}



}
