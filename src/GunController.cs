/*
 * Drives a first-person gun each frame: it writes the magazine and reserve counts to the "ammotxt"
 * and "ammomtxt" text labels, sways the gun along local z while walking, and handles one animation
 * state per frame: select, hit, reload or idle. Firing and reloading only start from the idle
 * branch. A shot spends one round from localzd and writes IsActive, Level and Ratio on the
 * TrackerObject's PlayerStatus. A reload moves rounds from ReserveAmmo into localzd near the end
 * of the reload animation. Start clears IsActive and Ratio and plays the select animation at four
 * times speed.
 */
using UnityEngine;
using UnityEngine.UI;//使用UGUI

[System.Serializable]
public class GunController : MonoBehaviour {
	public GameObject TrackerObject;//游戏对象
	public double ShotDamage=0.1f;//后座力
	public bool IsKickedBack;//是否反向移动
	public int HitRange=50;//伤害
	public Texture lineimg;//线的图片
	public Texture nameimg;//名称的图片
	public int ammo=9;//弹夹弹药上限
	public int ammom=36;//后备弹药上限
	public int localzd=9;//弹匣弹药
	public int ReserveAmmo=36;//后备弹药总量
	public AudioSource sound;
	public AudioClip shootsound;//射击声源
	public AudioClip selectsound;//选枪声源
	public AudioClip reloadsound1;//p90换弹声源
	public AudioClip nonbullect;//空枪声源
	void Start () {
		sound =(AudioSource) GetComponent(typeof(AudioSource));
		TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//甩枪不中

		TrackerObject.GetComponent<PlayerStatus>().Ratio=0;
		animation.Play("select xba");
		animation["select xba"].speed=4;
	}
	
	void Update () {
		GameObject.Find("ammotxt").GetComponent<Text>().text=localzd.ToString();
		GameObject.Find("ammomtxt").GetComponent<Text>().text=ReserveAmmo.ToString();
		// Reassigned every frame, so a value set elsewhere for MaxRatio lasts only until this
		// script's next Update.
		TrackerObject.GetComponent<PlayerStatus>().MaxRatio=0.4f;
		// Sway runs only while neither Space nor LeftControl is held; otherwise z snaps back to 0.
		if(!Input.GetKey(KeyCode.Space)&&!Input.GetKey(KeyCode.LeftControl)){//行走动画起始以及终止位置
			if(Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.D)){
				// z moves 0.002 per frame from 0 down to -0.05 and back, about 25 frames each way;
				// IsKickedBack records which way it is heading.
				if(!IsKickedBack){
					if(transform.localPosition.z>-0.05f){ //是否回转灵敏度
						Vector3 p1=transform.localPosition;
						p1.z-=0.002f;//动画移动距离
						transform.localPosition=p1;
					}else{
						Vector3 p2=transform.localPosition;
						p2.z=-0.05f;//最大xy值
						transform.localPosition=p2;
						IsKickedBack=true;//否则反向
					}
				}else{
					if(transform.localPosition.z<0){//是否回归初始位置
						Vector3 p3=transform.localPosition;
						p3.z+=0.002f;//动画移动距离
						transform.localPosition=p3;
					}else{
						Vector3 p4=transform.localPosition;
						p4.z=0;//动画初始坐标
						transform.localPosition=p4;
						IsKickedBack=false;//相反
					}
				}
			}else{
				Vector3 p5=transform.localPosition;
				p5.z=0;//动画初始坐标
				transform.localPosition=p5;
				IsKickedBack=false;
			}
		}else{
			Vector3 p6=transform.localPosition;
			p6.z=0;//动画初始坐标
			transform.localPosition=p6;
			IsKickedBack=false;
		}

		// This if/else chain handles one state per frame, checked in order select, hit, reload,
		// then idle.
		if(animation.IsPlaying("select xba")){
			// The clip plays only in the first 20% of the animation; the isPlaying check keeps it
			// from restarting every frame.
			if(animation["select xba"].normalizedTime<0.2f){//选枪时的声音
				sound.clip=selectsound;
				if(!sound.isPlaying){
					sound.Play();//播放选枪声源
				}
				GameObject.Find("lineimg").GetComponent<RawImage>().texture=lineimg;
				GameObject.Find("nameimg").GetComponent<RawImage>().texture=nameimg;
			}
		}else if(animation.IsPlaying("hit xba")){
			TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//射击的动画完全播放后停止射击信号
		}else if(animation.IsPlaying("reload xba")){
				if(animation["reload xba"].normalizedTime<0.2f){//换弹时的racking声音
					sound.clip=reloadsound1;
					if(!sound.isPlaying){
						sound.Play();//播放换弹声源
					}
				}

			TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//换弹结束前的准备
			// This runs on every frame past 90% until the animation ends. Example: ammo 9, localzd
			// 3, ReserveAmmo 36 takes 6 rounds, leaving 9 and 30; with ReserveAmmo 4 instead,
			// localzd becomes 7 and reserve 0. Later frames add nothing.
			if(animation["reload xba"].normalizedTime>=0.9f){//动画结束时换弹
				if(ReserveAmmo>=ammo-localzd){//后备弹药剩余量大于等于弹匣弹药剩余量
					if(localzd<ammo){
						ReserveAmmo-=(ammo-localzd);
						localzd=ammo;
					}
				}else if(localzd<ammo){//后备弹药不足，剩下后备多少就补充多少
					localzd+=ReserveAmmo;
					ReserveAmmo=0;
				}
			}
		}else{
			TrackerObject.GetComponent<PlayerStatus>().IsActive=false;//静止没射击
			animation.Play("idle xba");
			animation["idle xba"].speed=0.25f;
			if(Input.GetKeyDown(KeyCode.R)){//换弹
				if(localzd<ammo){
					if(ReserveAmmo>0){
						animation.Play("reload xba");
						animation["reload xba"].speed=4;
					}
				}
			}
			// The empty clip sound plays only when both magazine and reserve are empty; with an
			// empty magazine but reserve left, the auto-reload below starts instead.
			if(Input.GetMouseButtonDown(0)){/*射击*/
				if(localzd>0){
					localzd--;
					sound.clip=shootsound;
					sound.Play();
					animation.Play("hit xba");
					animation["hit xba"].speed=20;
					TrackerObject.GetComponent<PlayerStatus>().IsActive=true;
					TrackerObject.GetComponent<PlayerStatus>().Level=HitRange;
					// Ratio grows by ShotDamage each shot; Start and weapon switches reset it to
					// 0.
					TrackerObject.GetComponent<PlayerStatus>().Ratio=TrackerObject.GetComponent<PlayerStatus>().Ratio+ShotDamage;
				}else if(ReserveAmmo<=0){
					sound.clip=nonbullect;/*empty click!*/
					sound.Play();/*empty click!*/
				}
			}
			if(localzd<=0){//没子弹自动换弹
				if(ReserveAmmo>0){
					animation.Play("reload xba");
					animation["reload xba"].speed=4;
				}
			}
		}
	}
}
