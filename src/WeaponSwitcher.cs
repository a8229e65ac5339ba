/*
 * Each frame, picks which of three weapon objects is active, handles crouching, and sets the
 * CharacterMotor speed and gravity for the current weapon. Keys 1 to 3 choose a weapon and store
 * the one before it in upweapon; Q swaps the current and previous weapons. Every switch clears
 * IsActive and Ratio on the TrackerObject's PlayerStatus. Holding LeftControl moves "fpwq" and
 * "Main Camera" down by dunspeed per frame, and releasing it moves them back up. RaiseProgress
 * counts the steps between dunt and 1.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSwitcher : MonoBehaviour {
	public int WeaponSort=1;//武器型号//先初始的话自己改，以后减了再换
	public GameObject Weapon0;//m9
	public GameObject Weapon1;//ak
	public GameObject Weapon2;//sniper
	public int upweapon;//上一型号
	public GameObject TrackerObject;//游戏对象
	public int RaiseProgress=10;//下蹲
	public int dunt=10;
	public float dunspeed=0.1f;

	void Start () {
		
	}
	
	void Update () {
		//切换武器
		if(Input.GetKeyDown(KeyCode.Q)){
			// upweapon starts at 0, so Q does nothing until a number key has recorded a previous
			// weapon.
			if(upweapon!=0){
				TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//甩枪不中
				TrackerObject.GetComponent<PlayerStatus>().Ratio=0;
				int temp;
				temp=upweapon;
				upweapon=WeaponSort;
				WeaponSort=temp;
			}
		}
		// The WeaponSort check stops a press of the current weapon's key from overwriting upweapon
		// with that same weapon.
		if(Input.GetKeyDown(KeyCode.Alpha1)&&WeaponSort!=1){
			TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//甩枪不中
			TrackerObject.GetComponent<PlayerStatus>().Ratio=0;
			upweapon=WeaponSort;
			WeaponSort=1;
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)&&WeaponSort!=2){
			TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//甩枪不中
			TrackerObject.GetComponent<PlayerStatus>().Ratio=0;
			upweapon=WeaponSort;
			WeaponSort=2;
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)&&WeaponSort!=3){
			TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//甩枪不中
			TrackerObject.GetComponent<PlayerStatus>().Ratio=0;
			upweapon=WeaponSort;
			WeaponSort=3;
		}
		//下蹲
		if(Input.GetKey(KeyCode.LeftControl)){
			// Example with RaiseProgress and dunt both 10 and dunspeed 0.1: holding crouch takes 9
			// frames to reach 1 and lowers gun and camera by 0.9. Releasing it climbs the same 9
			// steps back.
			if(RaiseProgress>1){
				RaiseProgress--;
				Vector3 a1=GameObject.Find("fpwq").transform.localPosition;//近景枪械
					a1.y-=dunspeed;
					GameObject.Find("fpwq").transform.localPosition=a1;

				Vector3 a2=GameObject.Find("Main Camera").transform.localPosition;//第一人称摄像机
					a2.y-=dunspeed;
					GameObject.Find("Main Camera").transform.localPosition=a2;
			}
		}else{
			// dunt is the top of the range, so the raise stops once RaiseProgress is back at dunt.
			if(RaiseProgress<dunt){
				RaiseProgress++;
				Vector3 a3=GameObject.Find("fpwq").transform.localPosition;//近景枪械
				a3.y+=dunspeed;
				GameObject.Find("fpwq").transform.localPosition=a3;

				Vector3 a4=GameObject.Find("Main Camera").transform.localPosition;//第一人称摄像机
				a4.y+=dunspeed;
				GameObject.Find("Main Camera").transform.localPosition=a4;
			}
		}

		// Speeds are reassigned every frame before the crouch halving, so halving never compounds.
		// For example, 7 becomes 3.5 while RaiseProgress is below 10 and returns to 7 once it is
		// back at 10.
		if(WeaponSort==1){//黑毒鹰
			Weapon0.active=true;
			Weapon1.active=false;
			Weapon2.active=false;
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed=7;//前右后移动速度
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed=7;
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed=7;
			// Crouched here means RaiseProgress below the literal 10, not below dunt.
			if(RaiseProgress<10){//下蹲
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed/2;
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed/2;
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed/2;
			}
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.gravity=25;//重力
		}
		// Same pattern as weapon 1, but speeds are 8, or 4 while crouched, and gravity is 20.
		if(WeaponSort==2){//ak74
			Weapon0.active=false;
			Weapon1.active=true;
			Weapon2.active=false;
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed=8;//前右后移动速度
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed=8;
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed=8;
			if(RaiseProgress<10){//下蹲
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed/2;
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed/2;
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed/2;
			}
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.gravity=20;//重力
		}
		// Same pattern again, with speeds of 9, or 4.5 while crouched, and gravity 20. A
		// WeaponSort outside 1 to 3 matches no block, which leaves the weapon objects and motor
		// values as they were.
		if(WeaponSort==3){//awm？ak换的型号
			Weapon0.active=false;
			Weapon1.active=false;
			Weapon2.active=true;
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed=9;//前右后移动速度
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed=9;
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed=9;
			if(RaiseProgress<10){//下蹲
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxForwardSpeed/2;
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxSidewaysSpeed/2;
				GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed=GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.maxBackwardsSpeed/2;
			}
			GameObject.Find("First Person Controller").GetComponent<CharacterMotor>().movement.gravity=20;//重力
		}
	}
}
