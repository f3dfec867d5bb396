/*
 * Shows a hit counter through the immediate-mode GUI. onHit raises the count, starts a 3-second
 * window, enlarges the font and moves the text off to the left. Update then shrinks the font
 * toward 50, slides the text toward (100, 200) and clears the count when the window ends. OnGUI
 * draws "N Hits" once the count exceeds one, tinted by the count.
 */
using UnityEngine;

public class HitCounts : MonoBehaviour {
	
	public float countdown;
	public int hitcount;
	public int sizecount = 50;
	
	public int textx = 100;
	public int texty = 200;
	
	private int speed = 20;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Shrinks 20 per frame, so 210 reaches 50 in 8 frames; after expiry the size is -1.
		if(countdown>0){
			if(sizecount>50){
				sizecount=sizecount- speed;
			} else {
				sizecount=50;
			}
			countdown=countdown-Time.deltaTime;
		}else{
			countdown=0;
			hitcount=0;
			sizecount=-1;
		}
		
		
		
		if(textx < 100){
			// Integer division gives 160/20 = 8, so x moves 25 and y moves 12 per frame.
			textx = textx + 200/(160/speed);
		}else{
			textx = 100;
		}
		
		if(texty < 200){
			texty = texty + 100/(160/speed);
		}else{
			texty = 200;
		}
		
		if (Input.GetKeyUp("7")){
			onHit();
		}
	}
	
	public void onHit(){
		hitcount++;
		countdown=3;
		sizecount = 210;
		textx = -100;
		texty = 100;
	}
	
	void OnGUI(){
		GUIStyle button = new GUIStyle(GUI.skin.button);
		
		
		if(hitcount>1){
			GUI.Label(new Rect(textx,texty,1000,1000),hitcount+" Hits");
		}
		float icount = 10-hitcount;
		
		// Red rises and green and blue fall with the count; for example, 4 hits gives (0.4, 1.0,
		// 0.667).
		Color color = new Color(hitcount/10f,icount/6,icount/9);
		GUI.contentColor = color;
		GUI.skin.label.normal.textColor = color;
		
		Font defaultFont = (Font) Resources.Load("Fonts/comic", typeof(Font));
		GUI.skin.box.font = defaultFont;
		GUI.skin.button.font = defaultFont;
		GUI.skin.label.font = defaultFont;
		
		// Sizes are set after the label is drawn, so they apply on the next OnGUI pass.
		button.fontSize = sizecount;
		GUI.skin.box.fontSize = sizecount;
		GUI.skin.label.fontSize = sizecount;
		
	}
}
