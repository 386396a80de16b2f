/*
 * Drives one player character each frame: it reads that player's input axes, probes ground and
 * walls with overlap circles, sets the Rigidbody2D velocity for walking, running, jumping, wall
 * sliding and wall jumps, and passes state to the Animator. It also runs two skills on a shared
 * cooldown timer (a short gravity-free dash and a time-scale slowdown), fires the two spawned
 * guns, and moves coins into a shop while the buy button is held. Health, lives, invulnerability
 * after a hit, death and respawn are tracked here, and each change is shown through the
 * LevelManager. setlevelmanager must be called before Start, and setcamera and setshop before
 * shakeCamera or a purchase of 300 coins or more.
 */
using UnityEngine;
using UnityEngine.UI;

public class charactercontroller : MonoBehaviour
{
	static readonly string IdleState = "idle";
	static readonly string WalkState = "walk";
	static readonly string RunState = "run";
	static readonly string Atk1 = "attack1";
	static readonly string Atk2 = "attack2";
	static readonly string Atk3 = "attack3";
	static readonly string Atk4 = "attack4";
	static readonly string Atk5 = "attack5";
	static readonly string Atka1 = "attackair1";
	static readonly string Atka2 = "attackair2";
	static readonly string Atka3 = "attackair3";
	static readonly string Jmp = "jump_blend";
	/// <summary>
	/// Picks the input prefix in Start: 0 to 5 map to "KA", "P1" to "P4" and "K"; any other value
	/// leaves pn null, so the axis names are used with no prefix.
	/// </summary>
	public int keyorjoy;
	public bool cancontrol = true;
	public int player = 1;
	private bool dead;
	private float deadtimer;
	private float respawntime = 1.5f;
	public int life = 3;
	public int addlifecoin = 300;
	/// <summary>
	/// Coin total at which the next extra life is given; it moves up by addlifecoin each time one
	/// is given.
	/// </summary>
	private int nextaddlifecoin = 300;
	public int maxhealth;
	private int health = 5;
	public float GroundCheckRadius = 0.5f;
	public float jumpspeed = 5f;
	public float attackmove = 65f;
	public float airattackmove = 65f;
	private GameObject gun1;
	private GameObject gun2;
	private GameObject camera;
	private GameObject shop;

	public enum skills
	{
		flash,
		box,
		slowmo,
	};

	private bool skillcool = true;
	private Vector3 respawnposition;
	private bool canattack = true;
	private int direction = 1;

	private int attackpredir = 1;
	private int onwallpredir = 1;

	private int movepredir = 1;
	private int preshop;
	private int cointhisframe;
	private bool isbuying;
	
	private LevelManager levelmanager;
	public GameObject dao;
	public Animator swordFX;

	private ParticleSystem flashpartical;
	private Transform flashtransform;
	public LayerMask WhatIsGround;
	public LayerMask WhatIsShop;
	

	public float walkspeed;
	public float runspeed;
	public Vector2 groundspeed;
	public float minspeed;
	public Transform mainmodel;
	public Transform allmodel;
	public Vector2 pushwalljumpspeed;
	public Vector2 walljumpspeed;
	public float wallspeed;
	public float pushwallspeed;
	public float airdrag;
	public float grounddrag;
	public float a;
    public float aair;
    private float atemp;
	public float buyspeed = 1000f;
	private bool grounded = true;
	private float addcoinrate = 1f;
	/// <summary>
	/// Results of the three ground probes (front, back, centre), refreshed at the top of each
	/// Update.
	/// </summary>
	private bool gf = true;
	private bool gb = true;
	private bool gc = true;
	public Transform lefthand;
	public Transform righthand;

	private float startshoottime;

	private gun gun11;
	private gun gun22;

	private bool flashing;
	private float skilltimer;
	private bool airflashed;
	private float gravity;
	private float upforce;

	private bool running;
	private float movestate;
	private float movestatetemp;
	private float maxspeed;
	private float speed;
	private float absspeed;
	private bool attacking;
	
	private bool airattacking;
	private bool ismoving;
	private float jumpangle;
	/// <summary>
	/// Blend amount written to each material's "_Hit" float, eased toward 1 while invulnerable and
	/// toward 0 after.
	/// </summary>
	private float hitm;
	private bool hitting;
	private Transform backdirection;

	private bool pushwall;
	private bool dragwall;

	
	private bool onwall;
	private bool isair;
	private bool airjumped;
	private bool airattacked;

	private bool shooting;
	private float shootani;

	private int coin;
	
	private Transform GroundCheckf;
	private Transform GroundCheckb;
	private Transform GroundCheckc;

	private Transform wallcheckfm;
	private Transform wallcheckfu;

	private Transform wallcheckbm;
	private Transform wallcheckbu;
	private Transform hitpoint;
	/// <summary>
	/// Results of the two front and two back wall probes; only the front pair (wfm, wfu) starts
	/// wall contact.
	/// </summary>
	private bool wfm;
	private bool wfu;
	private bool wbm;
	private bool wbu;

	private bool slowing;
	private Animator animator;
	private Vector2 atkmove;
	private Vector2 aatkmove;
	private bool wantattack;
	private Rigidbody2D r2d;
	private float offwalltimer;
	/// <summary>
	/// After wall contact ends, offwall stays false for this long; in that window an airborne
	/// character keeps walk speed and its speed cap is not applied.
	/// </summary>
	private float offwalltime = 0.3f;
	private float walljumptimer;
	private float walljumptime = 0.2f;
	private bool canwalljump = true;
	private bool offwall = true;

	private bool god;
	private float godtimer;
	public float godtime = 2f;
	private string pn;

	private spawnpartical emitter;
	public GameObject hitbox;
	private GameObject weapon;
	private int attackstep;
	public skills skill;


	// Use this for initialization
	void Start ()
	{	
		// Reads levelmanager at once, so setlevelmanager has to be called before this runs. Both
		// guns are created from the "gun" resource and parented to the hands so they follow the
		// hand bones.
		nextaddlifecoin = addlifecoin;
		respawnposition = transform.position;
		health = maxhealth;
		emitter = GetComponent<spawnpartical>();
		levelmanager.changehealthtext (health);
		levelmanager.changelifetext (life.ToString());
		weapon = (GameObject)Resources.Load ("gun");
		gun1 = (GameObject)Instantiate (weapon , lefthand.position, lefthand.rotation);
		gun2 = (GameObject)Instantiate (weapon , righthand.position , righthand.rotation);
		gun1.transform.parent = lefthand;
		gun2.transform.parent = righthand;
		gun11 = gun1.GetComponent<gun>();
		gun22 = gun2.GetComponent<gun>();
		// The two guns get different first arguments (1 for the left, 0 for the right); the code
		// relies on them being told apart.
		gun11.initialize(1,gameObject);
		gun22.initialize (0, gameObject);
		if(keyorjoy==0)
		{
			pn = "KA";
		}
		if(keyorjoy==1)
		{
			pn="P1";
		}
		if(keyorjoy==2)
		{
			pn="P2";
		}
		if(keyorjoy==3)
		{
			pn="P3";
		}
		if(keyorjoy==4)
		{
			pn="P4";
		}
		if(keyorjoy==5)
		{
			pn="K";
		}
		flashtransform = transform.FindChild("flash");
		flashpartical = flashtransform.GetComponent<ParticleSystem>();
		GroundCheckf = transform.FindChild ("groundcheckf");
		GroundCheckb = transform.FindChild ("groundcheckb");
		GroundCheckc = transform.FindChild ("groundcheckc");
		wallcheckfm = transform.FindChild ("wallcheckfm");
		wallcheckfu = transform.FindChild ("wallcheckfu");
		wallcheckbm = transform.FindChild ("wallcheckbm");
		wallcheckbu = transform.FindChild ("wallcheckbu");
		hitpoint = transform.FindChild ("hitpoint");
		backdirection = transform.FindChild ("BackDirection");
		animator = GetComponent<Animator>();
		atkmove = new Vector2(attackmove,0f);
		aatkmove = new Vector2(airattackmove,0f);		
		gun1.SetActive(true);
		gun2.SetActive(true);
		dao.SetActive(false);
		r2d = GetComponent<Rigidbody2D>();
		// Keeps the starting gravity scale so it can be restored when the dash ends, since the
		// dash sets it to 0.
		gravity = r2d.gravityScale;
	}

	// Update is called once per frame
	void Update ()
	{
		// Gives at most one extra life per frame. With addlifecoin 300, reaching 300 coins gives a
		// life and moves the threshold to 600.
		if(coin>=nextaddlifecoin)
		{
			life = life+1;
			nextaddlifecoin = nextaddlifecoin+addlifecoin;
			levelmanager.changelifetext(life.ToString());
		}

		// Respawn only happens while lives remain. With respawntime 1.5 the body is moved back at
		// 0.75 s and respawn runs at 1.5 s.
		if(dead&&life>0)
		{
			deadtimer = deadtimer+Time.deltaTime;
			if(deadtimer>=respawntime*0.5f)
			{
				transform.position = respawnposition;		
			}
			if(deadtimer>=respawntime)
			{
				respawn();
				deadtimer = 0f;
			}
		}

		if(god)
		{
			if(hitm<1f)
			{
				hitm = Mathf.Lerp(hitm,1f,Time.deltaTime*10f);
			}
			// Lerp only approaches its target, so the value is snapped once it is close; the same
			// holds for the 0.05 snap below.
			if(hitm>0.95f)
			{
				hitm =1f;
			}
			Material[] materials = mainmodel.GetComponent<Renderer>().materials;
			foreach (Material material in materials) 
			{
				material.SetFloat("_Hit", hitm);
			}  
		}

		if(!god)
		{
			if(hitm>0f)
			{
				hitm = Mathf.Lerp(hitm,0f,Time.deltaTime*10f);
			}	
			if(hitm<0.05f)
			{
				hitm =0f;
			}
			Material[] materials = mainmodel.GetComponent<Renderer>().materials;
			foreach (Material material in materials) 
			{
				material.SetFloat("_Hit", hitm);
			} 
		}

		AnimatorStateInfo currentAstate  = animator.GetCurrentAnimatorStateInfo(0);	
		if(god)
		{
			godtimer = godtimer+Time.deltaTime;
		}
		// From 0.3 s into invulnerability, hitting follows the Animator: it stays true only while
		// the "hit" state plays, which gives control back once that animation ends.
		if(godtimer>=0.3f)
		{
			if(currentAstate.IsName("hit"))
			{
				hitting = true;
			}
			else
			{
				hitting = false;
			}
		}

		if(godtimer>=godtime)
		{
			god = false;
			godtimer = 0f;
			hitting = false;
		}

		ismoving = false;

		gf = Physics2D.OverlapCircle(GroundCheckf.position,GroundCheckRadius,WhatIsGround);
		gb = Physics2D.OverlapCircle(GroundCheckb.position,GroundCheckRadius,WhatIsGround);
		gc = Physics2D.OverlapCircle(GroundCheckc.position,GroundCheckRadius,WhatIsGround);
		wfm = Physics2D.OverlapCircle (wallcheckfm.position, GroundCheckRadius, WhatIsGround);
		wfu = Physics2D.OverlapCircle (wallcheckfu.position, GroundCheckRadius, WhatIsGround);
		wbm = Physics2D.OverlapCircle (wallcheckbm.position, GroundCheckRadius, WhatIsGround);
		wbu = Physics2D.OverlapCircle (wallcheckbu.position, GroundCheckRadius, WhatIsGround);
		// && binds tighter than ||, so the centre probe alone counts as ground, while a front or
		// back probe counts only when no wall probe is touching; this keeps a corner from reading
		// as floor.
		grounded = gc || (gb || gf)&&(!wfm&&!wfu&&!wbm&&!wbu);

		if(grounded)
		{		
			// Platform velocity is read from the first probe that hit, in the order centre, back,
			// front, so a moving platform carries the character.
			if(gc)
			{
				RaycastHit2D hit = Physics2D.Raycast(GroundCheckc.position,-Vector2.up,GroundCheckRadius,WhatIsGround);
				if(hit.collider!=null&&hit.collider.CompareTag("moveground"))
				{
					groundspeed = hit.collider.GetComponent<moveground>().getvelocity();
				}	
				else
				{
					groundspeed = Vector2.zero;
				}
			}	
			else if(gb)
			{

				RaycastHit2D hit = Physics2D.Raycast(GroundCheckb.position,-Vector2.up,GroundCheckRadius,WhatIsGround);
				if(hit.collider!=null&&hit.collider.CompareTag("moveground"))
				{
					groundspeed = hit.collider.GetComponent<moveground>().getvelocity();
				}	
				else
				{
					groundspeed = Vector2.zero;
				}
			}		
			else if(gf)
			{
				RaycastHit2D hit = Physics2D.Raycast(GroundCheckf.position,-Vector2.up,GroundCheckRadius,WhatIsGround);
				if(hit.collider!=null&&hit.collider.CompareTag("moveground"))
				{
					groundspeed = hit.collider.GetComponent<moveground>().getvelocity();
				}	
				else
				{
					groundspeed = Vector2.zero;
				}
			}	
		}

		if(wfm||wfu)
		{
			// A wall is only grabbed when the centre and back feet are off the ground and no hit
			// reaction is playing. Grabbing resets the air jump and starts the off-wall timer
			// again.
			if(!gc&&!gb&&!hitting)
			{
				onwall = true;
				offwalltimer = 0f;
				offwall = false;
				onwallpredir = direction;
				wantattack = false;
				pushwall = false;
				dragwall = false;
				airjumped = false;
			}
		}

		if(!wfm&&!wfu)
		{
			onwall = false;
		}

		if(grounded)
		{
			onwall = false;
		}

		animator.SetBool ("onwall",onwall);

		isair = !grounded;
		if(isair)
		{
			groundspeed = Vector2.zero;
		}

		animator.SetBool("grounded",grounded);
		animator.SetBool("isair",isair);

		if(!offwall)
		{
			offwalltimer = offwalltimer+Time.deltaTime;
			if(offwalltimer>=offwalltime)
			{
				offwall = true;
			}
		}
		if(!canwalljump)
		{
			walljumptimer = walljumptimer+Time.deltaTime;
			if(walljumptimer>=walljumptime)
			{
				canwalljump = true;
			}
		}

		speed = r2d.velocity.x;
		absspeed = Mathf.Abs(r2d.velocity.x);
		movestatetemp = movestate;


		// Running needs the SpeedUp axis above 0.7; movestate eases toward 2 when running and
		// toward 1 when not, and the Animator uses it as a blend value.
		if(Input.GetAxis(pn+"SpeedUp")>0.7&&cancontrol)
		{
			running = true;
			maxspeed = runspeed;		
			movestate = Mathf.Lerp(movestatetemp,2f, 13f*Time.deltaTime);
		}
	
		if(!(Input.GetAxis(pn+"SpeedUp")>0.7))
		{
			running = false;
			maxspeed = walkspeed;
			movestate = Mathf.Lerp(movestatetemp,1, 20f*Time.deltaTime);
		}
		
		if(!offwall&&isair)
		{
			maxspeed = walkspeed;
			movestate = 0;
		}

		if(Mathf.Abs(Input.GetAxis(pn+"runLR")) > 0.7&&!flashing&&!hitting&&cancontrol)
		{
			if(Input.GetAxis(pn+"runLR")<-0.7)
			{
				movepredir = -1;
			}
			if(Input.GetAxis(pn+"runLR")>0.7)
			{
				movepredir = 1;
			}

			if(!onwall&&!attacking&&!airattacking)
			{
				ismoving = true;
				direction = movepredir;
				transform.rotation = new Quaternion(0,90 - 90 * direction,0,0);
				if(!flashing&&!hitting)
				{
					// Caps speed relative to the ground under the feet. With walkspeed 5 on a
					// platform moving at 2, the cap is 7 to the right and -3 to the left.
					if(direction==1 && speed > maxspeed+groundspeed.x&&offwall)
                	{
						r2d.velocity = new Vector2(maxspeed+groundspeed.x,r2d.velocity.y);
					}
					if(direction==-1 && speed < -maxspeed+groundspeed.x&&offwall)
                	{
						r2d.velocity = new Vector2(-maxspeed+groundspeed.x,r2d.velocity.y);
					}
				}

				// grounded and isair are always opposite, so exactly one of a and aair becomes the
				// acceleration.
				if(isair)
				{
					atemp = aair;
				}

				if(grounded)
				{
					atemp = a;
				}
				
				if(!flashing&&!hitting)
				{
					if(direction==1 && (speed < maxspeed+groundspeed.x))
                	{
						r2d.velocity = new Vector2(speed + atemp * Time.deltaTime,r2d.velocity.y);
					}
					if(direction==-1 && (speed > -maxspeed+groundspeed.x))
                	{
						r2d.velocity = new Vector2(speed - atemp * Time.deltaTime, r2d.velocity.y);
					}
				}
			}

			// On a wall, holding toward it sets pushwall, and holding away sets dragwall and
			// raises shootani, which allows the backward shot below.
			if(onwall&&!hitting)
			{
				if(movepredir==direction)
				{
					pushwall = true;
				}             
				if(movepredir==-direction)
				{
					dragwall = true;
					shootani = Mathf.Lerp(shootani,1f,33f*Time.deltaTime);
				}
			}
		}

		if(!dragwall)
		{
			shootani = Mathf.Lerp(shootani,0f,33f*Time.deltaTime);
		}

		// Wall friction only acts while falling. With no input a small upward force is added each
		// frame; otherwise the vertical speed eases toward -0.1 (pushing) or -0.05 (pulling away).
		if(onwall&&!hitting)
		{
			if(r2d.velocity.y<0)
			{			
				if(!pushwall&&!dragwall)
				{
					r2d.AddForce(new Vector2(0f,2.4f));
				}
				if(pushwall)
				{
					mydragonwall(15,-0.1f);
				}
				if(dragwall)
				{
					mydragonwall(20,-0.05f);
				}
			}
		}

		
		if(onwall&&!hitting)
		{
			if(pushwall||dragwall)
			{
				emitter.spawnwall(10);
			}
			if(!pushwall&&!dragwall)
			{
				emitter.spawnwall(55);
			}	
		}

		if(!onwall)
		{
			emitter.spawnwall(0);
		}

		if(Mathf.Abs(Input.GetAxis(pn+"runLR")) < 0.7&&!hitting&&cancontrol)
		{
			movestate = Mathf.Lerp(movestatetemp,0f, 10f*Time.deltaTime);
		}

		// While no input moves the body, horizontal velocity eases toward the ground's speed, so
		// the character stops relative to a moving platform and not relative to the world.
		if(!flashing&&!hitting)
		{
			if(((grounded && !ismoving)||attacking))
			{
				mydragx(grounddrag, groundspeed.x);
			}
			if(isair&&!ismoving&&!attacking&&!airattacking)
			{
				mydragx(airdrag,groundspeed.x);
			}
			if(isair&&airattacking)
			{
				mydragx(airdrag, groundspeed.x);
			}
		}

	
		animator.SetFloat ("movestate",movestate);

		if(onwall||grounded)
		{
			airflashed = false;
		}

		
		// The dash sets vx to 22 in the facing direction, with no vertical speed and no gravity.
		// It works from the ground at any time, but only once per airborne stretch, since
		// airflashed is cleared only on ground or wall.
		if (Input.GetAxis(pn+"Flash")>0.7&&cancontrol) 
		{
			if(skill == skills.flash&&skillcool&&!hitting&&!flashing&&!onwall)
			{
				if(grounded||(isair&&!airflashed))
				{
					flashing = true;
					skillcool = false;
					r2d.velocity = new Vector2(direction * 22 , 0);
					r2d.gravityScale = 0;
					flashpartical.emissionRate = 80;
					if(isair)
					{
						airflashed = true;
					}
				}

			}
			if(skill ==skills.slowmo&&!hitting&&skillcool)
			{
				skillcool = false;
				slowing = true;
			}
		}

		// One timer serves both skills. It runs only while the skill is cooling down, and each
		// skill's branch resets it.
		if(!skillcool)
		{
			skilltimer += Time.deltaTime;
		}
			
		// This branch runs each frame from 0.12 s until the reset at 0.6 s, so the end-of-dash
		// horizontal clamp to maxspeed keeps applying for that whole window.
		if(skill == skills.flash&&skilltimer >= 0.12f) 
		{
			flashing = false;
			r2d.gravityScale = gravity;
			flashpartical.emissionRate = 0;
			if(direction==1 && speed > maxspeed)
            {
				r2d.velocity = new Vector2(maxspeed , r2d.velocity.y);
			}
			if(direction==-1 && speed < -maxspeed)
            {
				r2d.velocity = new Vector2(-maxspeed , r2d.velocity.y);
			}
		}

		if(skill == skills.flash&&skilltimer > 0.6f)
		{
			skilltimer = 0;
			skillcool = true;
		}
		
		if (skill == skills.slowmo&&skilltimer >= 2f)
		{			
			skilltimer = 0;
			skillcool =true;
		}

		// Slow motion drops timeScale by 0.02 each frame down to 0.25 for the first 0.55 s of
		// skilltimer, then raises it back to 1, where slowing ends. fixedDeltaTime follows
		// timeScale (0.005 at 0.25), so the count of physics steps per real second stays the same.
		if(slowing&&skilltimer < 0.55f&&Time.timeScale > 0.25f)
		{
			Time.timeScale = Time.timeScale-0.02f;
			if(Time.timeScale<0.25f)
			{
				Time.timeScale = 0.25f;
			}
			Time.fixedDeltaTime = 0.02f * Time.timeScale;		
		}
		if(slowing&&skilltimer >= 0.55f&&Time.timeScale < 1f)
		{
			Time.timeScale = Time.timeScale + 0.02f;
			if(Time.timeScale>=1f)
			{
				Time.timeScale = 1f;
				slowing = false;
			}
			Time.fixedDeltaTime = 0.02f * Time.timeScale;	
		}

		if(grounded)
		{
			airjumped = false;
		}


		if(onwall)
		{
			airjumped = false; 
		}

		// The timeScale check keeps jumps from registering while the game is stopped.
		if (Input.GetButtonDown (pn+"jump")&&!attacking&&!airattacking&&!hitting&&cancontrol&&Time.timeScale!=0)
		{
			if(grounded)
			{
				r2d.velocity = new Vector2(r2d.velocity.x , jumpspeed);
				emitter.spawnjump();
			}

			// For the one air jump, a rising speed above jumpspeed is added to and not replaced.
			// With jumpspeed 5 and vy 7 the result is 12; with vy -3 it is 5.
			if (isair&&!airjumped&&!onwall&&canwalljump)
			{
				if(r2d.velocity.y<jumpspeed)
				{
					r2d.velocity = new Vector2(r2d.velocity.x , jumpspeed );	
				}
				else
				{
					r2d.velocity = r2d.velocity + new Vector2(0 , jumpspeed);
				}
				airjumped = true;

			}
			// A wall jump pushes away from the wall and blocks further wall and air jumps for
			// walljumptime (0.2 s).
			if(onwall&&canwalljump)
			{
				canwalljump = false;
				walljumptimer = 0;
				if(pushwall)
				{					
					animator.SetFloat("pushwall",1f);
					r2d.velocity = new Vector2(-direction * pushwalljumpspeed.x ,pushwalljumpspeed.y);
				}
				if(!pushwall)
				{
					animator.SetFloat("pushwall",0f);
					r2d.velocity = new Vector2(-direction * walljumpspeed.x ,walljumpspeed.y);
				}
			}			
		}		

		// Positive when moving the way the character faces and negative when moving backward.
		jumpangle = (direction*r2d.velocity.x);
		animator.SetFloat("jumpangle",jumpangle);

		if(Input.GetButton(pn+"fire") && !hitting&&cancontrol)
		{
			// Both guns fire forward only when walking slowly: not running, not near a wall, and
			// movestate under 1.1.
			if(!running&&!attacking&&offwall&&movestate<1.1f)
			{
				shooting = true;
				gun11.shoot(transform.rotation,direction);
				gun22.shoot(transform.rotation,direction);
			}
			if(onwall&&shootani>0.9f)
			{
				gun22.shoot(backdirection.rotation,-direction,true);
			}
		}

		if(!Input.GetButton(pn+"fire"))
		{
			shooting = false;
			gun11.resetdelay();
		}

		animator.SetFloat("shooting", shootani);

		if(onwall||running||hitting)
		{
			gun11.resetdelay();
		}

		// While Buy is held over a shop collider, whole coins move into preshop at buyspeed per
		// second. At 1000 and a 0.016 s frame that is 16 per frame, capped by the coins left.
		if(Input.GetButton(pn+"Buy")&&cancontrol &&Physics2D.OverlapCircle(transform.position,GroundCheckRadius,WhatIsShop))
		{
			isbuying = true;
			cointhisframe = (int)(buyspeed * Time.deltaTime);
			
			if(coin<cointhisframe)
			{
				cointhisframe = coin;
			}
			preshop = preshop+ cointhisframe;
			coin = coin - cointhisframe; 
			levelmanager.changecointext(coin.ToString());

		}
		if(isbuying)
		{
			// Letting go, or leaving the shop, settles the held amount: under 300 is returned to
			// the coins, and 300 or more goes to the shop's buy.
			if(!Input.GetButton(pn+"Buy")||!Physics2D.OverlapCircle(transform.position,GroundCheckRadius,WhatIsShop))
			{
				isbuying = false;
				if(preshop<300)
				{
					coin = coin + preshop;
					preshop = 0;
				}
				if(preshop>=300)
				{
					shop.GetComponent<shop>().buy(preshop,gameObject);
					preshop = 0;
				}
				
				levelmanager.changecointext(coin.ToString());
			}
		}		

		if(Input.GetKeyDown(KeyCode.P))
		{
			addshootrate(300);
			addbulletspeed(300);
			levelmanager.changecointext (coin.ToString ());
		}						
	}

	/// <summary>
	/// Eases horizontal velocity toward targetspeedx at a rate of drag per second, then snaps it to
	/// zero once its magnitude falls below minspeed.
	/// </summary>
	void mydragx(float drag,float targetspeedx)
	{
		r2d.velocity = new Vector2(Mathf.Lerp(r2d.velocity.x,targetspeedx,drag*Time.deltaTime),r2d.velocity.y);
		if(Mathf.Abs(r2d.velocity.x) < minspeed)
		{
			r2d.velocity = new Vector2(0f,r2d.velocity.y);
		}
	}

	/// <summary>
	/// Vertical counterpart of mydragx, with no snap to zero.
	/// </summary>
	void mydragonwall(float drag,float targetspeed)
	{
		r2d.velocity = new Vector2(r2d.velocity.x,Mathf.Lerp(r2d.velocity.y,targetspeed,drag*Time.deltaTime));
	}

	void showgun()
	{
		gun1.SetActive(true);
		gun2.SetActive(true);
		dao.SetActive(false);
	}

	void showdao()
	{
		gun1.SetActive(false);
		gun2.SetActive(false);
		dao.SetActive(true);
	}

	public Transform gettransform()
	{		
		return this.transform;
	}

	public int getdirection()
	{
		return direction;
	}

	/// <summary>
	/// Turns the character to face attackpredir. Any value other than 1 or -1 leaves the facing
	/// unchanged.
	/// </summary>
	void attackingturn()
	{		
		if(attackpredir == 1)
		{
			direction = 1;
			transform.rotation =new Quaternion (0, 0, 0, 0);	
		}
		if(attackpredir == -1)
		{
			direction = -1;
			transform.rotation =new Quaternion (0, 180, 0, 0);
		}
	}

	public void creathitbox()
	{
		GameObject newhitbox = (GameObject)Instantiate (hitbox, hitpoint.position , hitpoint.rotation);
		newhitbox.GetComponent<hitbox>().initialize(direction, gameObject);			
	}

	/// <summary>
	/// Hits are ignored while dead, invulnerable or in slow motion. A dash avoids a hit only when
	/// canavoid is true. Each accepted hit turns the character toward the source, knocks it back,
	/// starts invulnerability and takes exactly one health point.
	/// </summary>
	public void hurt(int damage,int dir,bool canavoid)
	{
		if(!dead&&!god&&!slowing)
		{
			if(!flashing||!canavoid)
			{
				direction = -dir;
				movepredir = -dir;
				transform.rotation = new Quaternion (0, 90 + 90 * dir, 0, 0);
				r2d.velocity = Vector2.zero;
				r2d.AddForce(new Vector2(dir * 150f,230f));
				animator.SetTrigger("hit");
				god = true;
				hitting = true;
				health = health - 1;
				if(health<=0)
				{
					kill();
				}
				levelmanager.changehealthtext (health);
			}
		}
		
	}

	/// <summary>
	/// The coin gain is scaled by addcoinrate and cut to a whole number by the int cast.
	/// </summary>
	public void addcoin(int i)
	{
		coin = coin +(int)(i*addcoinrate);
		levelmanager.changecointext (coin.ToString ());
	}

	/// <summary>
	/// Upgrades both guns but returns only the second gun's result.
	/// </summary>
	public bool addshootrate(float i)
	{
		gun11.addshootrate (i);
		 return gun22.addshootrate (i);
	}

	public bool addbulletspeed(float i)
	{
		gun11.addbulletspeed (i);
		return gun22.addbulletspeed (i);
	}

	public void setcamera(GameObject c)
	{
		camera = c;
	}

	public void shakeCamera(float blend)
	{
		camera.GetComponent<Animator> ().SetFloat ("Blend", blend);
		camera.GetComponent<Animator> ().SetTrigger ("Shake");
	}

	public void setlevelmanager(LevelManager i)
	{
		levelmanager = i;
	}

	public void setshop(GameObject i)
	{
		shop = i;
	}

	/// <summary>
	/// Health is capped at maxhealth after it is added.
	/// </summary>
	public void addhealth(int i)
	{
		health = health + i;
		if(health>maxhealth)
		{
			health = maxhealth;
		}
		levelmanager.changehealthtext (health);
	}

	public void setcancontrol(bool b)
	{
		cancontrol = b;
	}

	/// <summary>
	/// At zero lives this ends the game. The dead flag stays set, and Update only respawns while
	/// lives remain.
	/// </summary>
	public void kill()
	{
		if(life<=0)
		{
			levelmanager.GetComponent<pause>().gameover();
		}
		else
		{
			levelmanager.setblack (true);
			levelmanager.GetComponent<pause> ().soundlowpass (0.2f);
		}
		dead = true;
		GetComponent<spawnpartical>().spawndeadpartical();
		cancontrol = false;
		allmodel.gameObject.SetActive (false);
	}
	/// <summary>
	/// A life is spent here at respawn and not at death. Starting from 3, the first respawn leaves
	/// 2; dying with 1 left still respawns to 0, and the next death ends the game.
	/// </summary>
	public void respawn()
	{
		levelmanager.GetComponent<pause> ().sounddefult (0.2f);
		life = life - 1;
		levelmanager.changelifetext (life.ToString());
		levelmanager.setblack (false);
		dead = false;
		transform.position = respawnposition;
		transform.rotation = new Quaternion (0, 0, 0, 0);
		direction = 1;
		health = maxhealth;
		levelmanager.changehealthtext (health);
		cancontrol = true;
		allmodel.gameObject.SetActive (true);
	}

	public void setrespawnposition(Vector3 pos)
	{
		respawnposition = pos;
	}
}
