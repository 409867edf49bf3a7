/*
 * Fades a full-screen Image in while Checked is true and out while unChecked is true; other
 * scripts set these flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class splashscreen_live : MonoBehaviour {

	public Image splash_screen;
	public bool Checked=false;
	public bool unChecked=false;
	public bool fadeOut=false;
	public float alphaValue=0.5f;
	void Start () {
	Checked=false;
	unChecked=false;
	splash_screen.color=new Color(splash_screen.color.r,splash_screen.color.g,splash_screen.color.b,0);
	}
	
	void Update (){
		if (Checked == true) {
			if (splash_screen.color.a < 1f) {
				// Alpha moves by 0.01 per frame, so a full fade takes 100 frames, about 1.7
				// seconds at 60 fps.
				splash_screen.color = new Color (splash_screen.color.r, splash_screen.color.g, splash_screen.color.b, splash_screen.color.a + 0.01f);
			}
		}
		if (unChecked == true) {
			if (splash_screen.color.a > 0f) {
				splash_screen.color = new Color (splash_screen.color.r, splash_screen.color.g, splash_screen.color.b, splash_screen.color.a - 0.01f);
			}
		}
	}
}
