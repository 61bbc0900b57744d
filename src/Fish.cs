/*
 * Animates a fish sprite and reports clicks and contacts with Border-tagged triggers through
 * events. SetFishType builds the resource folder, and ResetFishColor loads either the whole folder
 * or one random numbered subfolder. Update then cycles the loaded sprites.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

	public Sprite[] fishSprites;	
	private int animationStep;
	private string myfishPath;
	private SpriteRenderer myRenderer;
	
	public event EmptyHandler onBorderEnter;
	public event EmptyHandler onFishClick;
	
	private int fishType = 1;
	
	// Use this for initialization
	void Start () {
		myRenderer = GetComponent<SpriteRenderer>();
		SetFishType(1);
	}
	
	// Update is called once per frame
	void Update () {
		if(fishSprites!=null && fishSprites.Length>0){
			animationStep++;
			// Each sprite shows for 8 frames; with 4 sprites the step counts 0 to 31, then wraps.
			if(animationStep == fishSprites.Length*8){
				animationStep = 0;
			}
			myRenderer.sprite = fishSprites[(animationStep/8)];
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
        if(other.tag=="Border"){
			onBorderEnter();
		}
    }
	
	void OnMouseDown(){		
		onFishClick();
	}
	
	public void SetFishType(int newFishType){
		fishType = newFishType;
		myfishPath = "new_art/fishes/" + newFishType + "/";
		ResetFishColor();
	}
	
	public void ResetFishColor(){
		int fishcount = 0;
		switch(fishType){
		case 1:
			fishcount = 8;
			break;
	case 2:
			fishcount = 8;
			break;
	case 3:
			fishcount = 3;
			break;
	case 4:
			fishcount = 8;
			break;
	case 5:
			fishcount = 0;
			break;
		case 6:
			fishcount = 0;
			break;
		case 7:
			fishcount = 0;
			break;
		case 8:
			fishcount = 0;
			break;
		case 9:
			fishcount = 2;
			break;
		case 10:
			fishcount = 5;
			break;
		}
		// Types set to 0 here, and any type not listed in the switch, load sprites straight from
		// the type folder.
		if(fishcount==0){
     		fishSprites = Resources.LoadAll<Sprite>(myfishPath);
			return;
		}
		// The upper bound is excluded, so count 8 picks 1 to 7 and count 2 always picks 1.
		int index = Random.Range(1, fishcount);
		string path = myfishPath+index.ToString()+"/";
		
		fishSprites = Resources.LoadAll<Sprite>(path);
	}
}
