/*
 * Fires bullet prefabs from a muzzle child object at a rate limited by a timer, with an optional
 * start delay and upgrades from items. Update advances shoottimer until it reaches shoottime.
 * shoot fires only when that timer is full and the delay gate is open, then sets the timer back to
 * zero. initialize should run before the first shot so that each bullet gets the owning player.
 * addshootrate and addbulletspeed raise capped multipliers and recompute shoottime and bulletspeed
 * from their start values.
 */
using UnityEngine;
using AmplifyColor;

public class gun : MonoBehaviour {
	Transform muzzle;
	Transform fire;
	float floattemp;
	AudioSource adss;
	public GameObject bullet;
	public float startbulletspeed;
	public float bulletspeed;
	
	//计时器以及射击参数（攻击速度和精准度）
	float bulletrate = 1f;
	float maxbulletrate = 1.5f;
	float maxshootrate = 3.5f;
	float delaytimer;
	float shoottimer;
	public float startshoottime = 0.2f;
	public float shoottime;
	float shootrate = 1f;
	public float random;
	
	//设置逻辑
	bool delay;
	bool delayoff;
	int san;
	static System.Random rd = new System.Random();
	public bool candelay = true;
	GameObject player;
	bool shooting;
	Animator fireani;
	public Animator firelight;
	
	void Start () {
		adss = GetComponent<AudioSource>();
		shoottime = startshoottime;
		bulletspeed = startbulletspeed;
		muzzle = transform.FindChild("muzzle");
		fire = transform.FindChild("fire");
		fireani = fire.GetComponent<Animator>();
		shoottimer = shoottime;
	}

	void Update () {
		//计时计数
		if (shoottimer<shoottime){
			shoottimer += Time.deltaTime;
		}
	}
	
	public void shoot(Quaternion rotation, int direction){
		//delay是新弹夹进入时体现的开始射击延迟
		if (delay){
			delaytimer += Time.deltaTime;
			//delayoff是用来当作新弹夹射击开始时的开关
			if (delaytimer >= shoottime*0.5f){
				delayoff = true;
			}
		}
		if (!delay){
			delayoff = true;
		}
		
		//射击部分，（levelUI部分获取射击情况以更新UI显示）
		if (shoottimer >= shoottime && delayoff){
			fireani.SetTrigger("firing");
			firelight.SetTrigger("firing");
			san = rd.Next(-999, 999);
			adss.Play();
			shoottimer = 0;
			//生成子弹
			GameObject Bullet = (GameObject)Instantiate(bullet,muzzle.position,rotation);
			Bullet.GetComponent<bullet>().initialize(direction, player);
			// Vertical velocity is san*0.001*random, so with random = 2 the spread stays within
			// about ±2 units.
			Bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(direction*bulletspeed, san*0.001f*random);
		}
	}
	
	public void shoot(Quaternion rotation, int direction, bool isdouble){
		shoot(rotation, direction);
		// shoottimer is exactly zero only when this call has just fired, so the next shot comes
		// after half the normal interval.
		if (isdouble && shoottimer == 0f){
			shoottimer = shoottime*0.5f;
		}
	}
	
	//重置射击延迟
	public void resetdelay(){
		delay = true;
		delayoff = false;
		delaytimer = 0;
	}
	
	public void initialize(int isdelay, GameObject playert){
		if(isdelay == 1){
			resetdelay();
		}
		player = playert;
	}
	
	//道具加成该枪械的攻速
	public bool addshootrate(float i){
		if (shootrate >= maxshootrate){
			return true;
		}
		shootrate += i;
		if (shootrate > maxshootrate){
			shootrate = maxshootrate;
		}
		// For example, startshoottime 0.2 with shootrate raised to 2 gives shoottime 0.1. A return
		// of true means the cap was already reached and nothing changed.
		shoottime = startshoottime/shootrate;
		return false;
	}
	
	//道具加成该枪械子弹速度
	public bool addbulletspeed(float i){
		if (bulletrate >= maxbulletrate){
			return true;
		}
		bulletrate += i;
		if (bulletrate > maxbulletrate){
			bulletrate = maxbulletrate;
		}
		bulletspeed = startbulletspeed * bulletrate;
		return false;
	}
}
