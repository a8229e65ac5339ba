/*
 * Draws an OnGUI menu. In state 0 it shows a start and a help button; help switches to state 1,
 * which activates the "help" child and shows its own start button. Either start button loads scene
 * index 1.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	public int MenuState=0;
	void Start () {
		
	}
	
	void Update () {
		
	}
	void OnGUI(){
		if(MenuState==0){//主界面
			if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2-35,200,70),"开始游戏")){//开始游戏
				Application.LoadLevel(1);
			}
			if(GUI.Button(new Rect(Screen.width/2-75,Screen.height/2+70,150,50),"帮助")){//帮助
				MenuState=1;
			}
		}
		if(MenuState==1){//帮助界面
			transform.FindChild("help").active=true;
			if(GUI.Button(new Rect(Screen.width/2-50,Screen.height/2+160,100,30),"开始游戏")){//开始游戏
				Application.LoadLevel(1);
			}
		}
	}
}
