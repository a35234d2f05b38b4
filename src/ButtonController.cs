/*
 * Drives a clickable GUITexture button. Start zeroes the transform scale so that the pixel inset
 * alone sets the button's size. Each Update then resizes and places that inset from a designWidth
 * by designHeight layout to fit the current screen. Mouse enter, exit and press give hover
 * feedback by swapping either the texture or a scale factor. Releasing the mouse runs the chosen
 * action: load a scene, open a URL, send a message to another object, or pause or resume by
 * setting Time.timeScale. Pause and resume buttons also hide or show themselves in Update
 * according to the current time scale.
 */
using UnityEngine;
using System;

[RequireComponent (typeof(GUITexture))]
public class ButtonController : MonoBehaviour {

	public enum ButtonActions{

		OpenURL, LoadScene, PauseGame, ResumeGame, CallFuntion, None 
	}

	public float zOrder;
	private Vector3 normalVector;
	private Vector3 hoverVector;
	public Texture normalTexture;
	public Texture hoverTexture;
	
	public GameObject ClassReference;
	public string SceneNameOrURL;
	
	public bool doAdditionalWork = false;
	public bool UseHoverImage = false;

	/// <summary>
	/// Extra fraction of size applied to the pixel inset in Update; it is set to HoverScaleFactor
	/// while hovered or pressed and back to 0 otherwise.
	/// </summary>
	public float scaling = 0.0f;
	
	public float designWidth = 960.0f;
	
	public float designHeight = 640.0f;
	
	/// <summary>
	/// Position and size in design pixels; each field is converted to screen pixels with GetValue,
	/// or with GetX for the x position.
	/// </summary>
	public Rect scale=new Rect(0,0,100,100);

	public ButtonActions action = ButtonActions.None;
	
	public bool alterTimeScale = true;
	
	public bool UseHoverScale = true;
	
	public float HoverScaleFactor = 0.1f;


	public Transform mTransform(){
		return transform;
	}

	public GUITexture mGUITexture(){
		return guiTexture;
	}

	/// <summary>
	/// Hover image and hover scale are exclusive: enabling one clears the other, while disabling
	/// one leaves the other as it was.
	/// </summary>
	public void SetUseHoverScale(Boolean v){

		UseHoverScale = v;

		if (UseHoverScale) {
			UseHoverImage = false;
		}


	}

	public void SetUseHoverImage(Boolean v){

		UseHoverImage = v;

		if (UseHoverImage) {
			UseHoverScale = false;
		}
		
		
	}

	public void setTexture(Texture texture){

		guiTexture.texture = texture;
	}

	public void SetHoverScaleFactor(float scale){
		
		HoverScaleFactor = scale;

		hoverVector = new Vector3(normalVector.x * (1+HoverScaleFactor), normalVector.y * (1+HoverScaleFactor), normalVector.z);

	}

	void OnMouseEnter()
	{
		
		if (UseHoverImage) {
			
			guiTexture.texture = hoverTexture;
			
		}else if(UseHoverScale){

			transform.localScale = hoverVector;
			scaling =HoverScaleFactor;
		}
	} 	
	void OnMouseExit()
	{
		
		
		if (UseHoverImage) {
		
			guiTexture.texture = normalTexture;

		}else if(UseHoverScale){
			
			transform.localScale = normalVector;
			scaling =0.0f;
		}
	} 	
	
	void OnMouseDown () {
		
		if (UseHoverImage) {
			
			guiTexture.texture = gameObject.GetComponent<ButtonController> ().hoverTexture;
			
		}else if(UseHoverScale){
			
			transform.localScale = hoverVector;
			scaling =HoverScaleFactor;
		}
	}
	
	/// <summary>
	/// Unity calls OnMouseUp on release even when the pointer has left the button, so the action
	/// runs on any release of a press that began on it.
	/// </summary>
	void OnMouseUp () {
		
		if (UseHoverImage) {
			
			guiTexture.texture = gameObject.GetComponent<ButtonController> ().normalTexture;
			
		}else if(UseHoverScale){
			
			transform.localScale = normalVector;
			scaling =0.0f;
		}
		
		
		switch (action) {
			
			case ButtonActions.LoadScene:
				Application.LoadLevel (SceneNameOrURL);
			break;

			case ButtonActions.OpenURL:
				Application.OpenURL (SceneNameOrURL);
			break;
			
			// Calls the method named by SceneNameOrURL on ClassReference, so ClassReference must
			// be set for this action.
			case ButtonActions.CallFuntion:
			ClassReference.SendMessage (SceneNameOrURL);
			break;
			
			case ButtonActions.PauseGame:
			
			if (doAdditionalWork) {
				ClassReference.SendMessage (SceneNameOrURL);
			}
			
			if (alterTimeScale) {
				Time.timeScale = 0f;
			}
			break;
			
			
			
			case ButtonActions.ResumeGame:
			

			if (doAdditionalWork) {
				ClassReference.SendMessage (SceneNameOrURL);
			}
			
			if (alterTimeScale) {
				Time.timeScale = 1f;
			} 
			
			break;
			
			
			case ButtonActions.None:
			break;
			
		}
		
		
		
	}
	
	void Start () {

		transform.position=new Vector3(0,0,0);
		transform.localScale=new Vector3(0,0,0);
		normalTexture=guiTexture.texture;
		normalVector = transform.localScale;
		hoverVector = new Vector3(normalVector.x * (1+HoverScaleFactor), normalVector.y * (1+HoverScaleFactor), normalVector.z);

		guiTexture.pixelInset = new Rect(GetValue(scale.x),GetValue(scale.y),GetValue(scale.width),GetValue(scale.height));

		
		
	}
	
	void Update() {

		if (action == ButtonActions.PauseGame) {
			
			// Exact comparisons: pause buttons hide while time is stopped and reappear at normal
			// speed; any other timeScale value leaves visibility unchanged.
			if(Time.timeScale == 0 && guiTexture.enabled==true){
				
				guiTexture.enabled=false;
			}else if(Time.timeScale == 1 && guiTexture.enabled==false){
				
				guiTexture.enabled=true;
			}
		} 
		
		else if (action == ButtonActions.ResumeGame) {
			
			if(Time.timeScale == 0 &&  guiTexture.enabled==false){
				
				guiTexture.enabled=true;
			}else if(Time.timeScale == 1 && guiTexture.enabled==true){
				
				guiTexture.enabled=false;
			}
		}

		// Grows the inset evenly around its box: a width of 200 at scaling 0.1 gives x -10 and
		// width 220, so 10 extra pixels on each side.
		mGUITexture().pixelInset= new Rect(-(GetValue(scale.width)*scaling) /2,-(GetValue(scale.height)*scaling)/2, GetValue(scale.width)+GetValue(scale.width)*scaling, GetValue(scale.height)+GetValue(scale.height)*scaling);
		// GUITexture position is in viewport units, so pixel offsets are divided by the screen
		// size; zOrder sets which overlapping button is in front.
		mTransform().position=new Vector3(GetX(scale.x)/GetMainGameViewSize().x,GetValue(scale.y)/GetMainGameViewSize().y,zOrder); 
		
		
	}

	/// <summary>
	/// Scales by screen height, then shifts right on screens wider than the design. For example,
	/// 960x640 (aspect 1.5) on 2560x1280 (aspect 2) gives diffx 1.333 and adds 0.333*2560/2, about
	/// 427 pixels.
	/// </summary>
	float GetX(float value) {
		float designAspect = designWidth/designHeight;
		
		float screenAspect = GetMainGameViewSize().x / GetMainGameViewSize().y;
		
		float diffx = screenAspect/designAspect;
		
		float aspect_x =0.0f;
		
		
		
		if(diffx >1.0f){
			
			aspect_x = (diffx - 1.0f) * GetMainGameViewSize().x;
			
		}
		
		return value * GetMainGameViewSize().y / designHeight + (aspect_x) / 2 ;
	}
	
	
	
	float GetY(float value) {
		
		
		float designAspect = designWidth/designHeight;
		
		float screenAspect = GetMainGameViewSize().x / GetMainGameViewSize().y;
		
		float diffy = screenAspect/designAspect;
		
		Debug.Log("diffy: "+diffy);
		
		return value * GetMainGameViewSize().y / designHeight  ;
	}
	
	
	
	
	
	/// <summary>
	/// Maps a design-pixel value to screen pixels by height: 100 at design height 640 on a
	/// 1280-pixel-high screen gives 200.
	/// </summary>
	float GetValue(float value) {
		
		return value * GetMainGameViewSize().y / designHeight;
	}
	
	
	
	public static Vector2 GetMainGameViewSize()

	{
		return new Vector2(Screen.width, Screen.height);
	}
	
	
}
